/*
 * Checks a company's CAE number ranges and its active certificate, returning the ranges that need
 * attention as XML and the days left on the certificate. executePrivate reads the company's RUC
 * and walks each distinct CFE type stored for that company and RUC, calling S1130 for each. S1130
 * takes the range with the highest CAEDNro and tests it for recent expiry, a nearly used-up range
 * or a near expiry date. S125 supplies the per-type threshold from EmpresaParametro. These steps
 * share state through instance fields such as AV12CodCfe, AV13NomCfe, AV30EmpresaRUC and
 * AV19EmpresaParametroValor, so each step depends on the ones before it having set them.
 */
using GeneXus.Metadata;
using GeneXus.Cryptography;
using System;
using System.Web.Services;
using System.Xml.Serialization;
using GeneXus.XML;
using GeneXus.Encryption;
using GeneXus.Http.Client;
using GeneXus.Mail;
using GeneXus.Application;
using GeneXus.Mail.Model;
using GeneXus.Utils;
using GeneXus.Http;
using GeneXus.Http.Server;
using GeneXus.Procedure;
using GeneXus.Data;
using System.Threading;
using GeneXus.Data.NTier;
namespace GeneXus.Programs {
	public class vrf_caes_firmadigital : GXProcedure
	{
		public vrf_caes_firmadigital( )
		{
			// Standalone construction owns a new context and loads its data stores, and IsMain
			// makes cleanup close its connections.
			context = new GxContext( );
			DataStoreUtil.LoadDataStores( context);
			dsCouldAPP = context.GetDataStore("CouldAPP");
			dsDefault = context.GetDataStore("Default");
			IsMain = true;
			context.SetDefaultTheme("Classic");
		}

		public vrf_caes_firmadigital( IGxContext context )
		{
			// With a shared context IsMain stays false, so cleanup leaves the caller's connections
			// open.
			this.context = context;
			IsMain = false;
			dsCouldAPP = context.GetDataStore("CouldAPP");
			dsDefault = context.GetDataStore("Default");
		}

		public void release( )
		{
		}

		public void execute( long aP0_EmpresaId ,
							 out string aP1_CAES_ReportadosStr ,
							 out short aP2_diferencia )
		{
			this.AV8EmpresaId = aP0_EmpresaId;
			this.AV31CAES_ReportadosStr = "" ;
			this.AV18diferencia = 0 ;
			initialize();
			executePrivate();
			aP1_CAES_ReportadosStr=this.AV31CAES_ReportadosStr;
			aP2_diferencia=this.AV18diferencia;
		}

		/// <summary>
		/// Does the same work as execute but hands the day count back as the return value instead
		/// of as an out parameter.
		/// </summary>
		public short executeUdp( long aP0_EmpresaId ,
								 out string aP1_CAES_ReportadosStr )
		{
			this.AV8EmpresaId = aP0_EmpresaId;
			this.AV31CAES_ReportadosStr = "" ;
			this.AV18diferencia = 0 ;
			initialize();
			executePrivate();
			aP1_CAES_ReportadosStr=this.AV31CAES_ReportadosStr;
			aP2_diferencia=this.AV18diferencia;
			return AV18diferencia ;
		}

		public void executeSubmit( long aP0_EmpresaId ,
								   out string aP1_CAES_ReportadosStr ,
								   out short aP2_diferencia )
		{
			vrf_caes_firmadigital objvrf_caes_firmadigital;
			objvrf_caes_firmadigital = new vrf_caes_firmadigital();
			objvrf_caes_firmadigital.AV8EmpresaId = aP0_EmpresaId;
			objvrf_caes_firmadigital.AV31CAES_ReportadosStr = "" ;
			objvrf_caes_firmadigital.AV18diferencia = 0 ;
			objvrf_caes_firmadigital.context.SetSubmitInitialConfig(context);
			objvrf_caes_firmadigital.initialize();
			// The copy runs on a pool thread. The out parameters below are read from this
			// instance's fields right after queuing, not from the copy.
			ThreadPool.QueueUserWorkItem( new WaitCallback( executePrivateCatch ), objvrf_caes_firmadigital);
			aP1_CAES_ReportadosStr=this.AV31CAES_ReportadosStr;
			aP2_diferencia=this.AV18diferencia;
		}

		void executePrivateCatch( object stateInfo )
		{
			try
			{
				((vrf_caes_firmadigital)stateInfo).executePrivate();
			}
			catch ( Exception e )
			{
				// executePrivate has no finally block, so cleanup is called here after logging.
				// The queued copy owns its context, so this closes its connections.
				GXUtil.SaveToEventLog("Design", e);
				((vrf_caes_firmadigital)stateInfo).cleanup();
			}
		}

		void executePrivate( )
		{
			// The collection is rebuilt on every run so results from an earlier call on the same
			// instance are not carried over.
			AV27CAES_Reportados = new GxObjectCollection( context, "CAES_Reportados.CAES_ReportadosItem", "cfe.einvoice.example", "SdtCAES_Reportados_CAES_ReportadosItem", "GeneXus.Programs");
			// If cursor P00CA2 finds no company row, the RUC stays 0 and the CAE query below
			// filters on CAERucE = 0.
			AV30EmpresaRUC = 0 ;
			/* Using cursor P00CA2 */
			pr_default.execute(0, new Object[] {AV8EmpresaId});
			// Only the first row is used, because the loop breaks after reading it.
			while ( (pr_default.getStatus(0) != 101) )
			{
				A1EmpresaId = P00CA2_A1EmpresaId[0] ;
				A169EmpresaRUC = P00CA2_A169EmpresaRUC[0] ;
				AV30EmpresaRUC = A169EmpresaRUC ;
				break;
			}
			pr_default.close(0);
			/* Using cursor P00CA3 */
			pr_default.execute(1, new Object[] {AV8EmpresaId, AV30EmpresaRUC});
			// Cursor P00CA3 yields one row per distinct CFE type, ordered by CAETCFE. Each type's
			// code and its three-character text form go into fields that S1130 reads.
			while ( (pr_default.getStatus(1) != 101) )
			{
				A141CAERucE = P00CA3_A141CAERucE[0] ;
				A1EmpresaId = P00CA3_A1EmpresaId[0] ;
				A142CAETCFE = P00CA3_A142CAETCFE[0] ;
				AV12CodCfe = A142CAETCFE ;
				AV13NomCfe = StringUtil.Str( A142CAETCFE, 3, 0);
				AV11utilizoCae = false ;
				new prcdebug_x(context ).execute(  AV36Pgmname, "CFE a revisar: "+StringUtil.Str( A142CAETCFE, 3, 0))
				;
				S1130 ();
				// If a subroutine flags an early return, the open cursor is closed and cleanup
				// runs before leaving.
				if ( returnInSub )
				{
					pr_default.close(1);
					cleanup();
					return;
				}
				pr_default.readNext(1);
			}
			pr_default.close(1);
			// Reset so the result is 0 when no active certificate row exists.
			AV18diferencia = 0 ;
			/* Using cursor P00CA4 */
			pr_default.execute(2, new Object[] {AV8EmpresaId});
			// Only the first active certificate is used. The query has no ORDER BY, so when
			// several rows are active the database decides which one comes first.
			while ( (pr_default.getStatus(2) != 101) )
			{
				A1EmpresaId = P00CA4_A1EmpresaId[0] ;
				A488CertificadoEmpresa = P00CA4_A488CertificadoEmpresa[0] ;
				n488CertificadoEmpresa = P00CA4_n488CertificadoEmpresa[0] ;
				A348CertificadoActivo = P00CA4_A348CertificadoActivo[0] ;
				A347CertificadoFechaFin = P00CA4_A347CertificadoFechaFin[0] ;
				A354CertificadoThumbPrint = P00CA4_A354CertificadoThumbPrint[0] ;
				AV17Fecha = context.localUtil.YMDToD( DateTimeUtil.Year( A347CertificadoFechaFin), DateTimeUtil.Month( A347CertificadoFechaFin), DateTimeUtil.Day( A347CertificadoFechaFin));
				// Days from today to the certificate end date, positive while it is valid. For
				// example, an end date of the 30th with today the 20th gives 10, and a date
				// already past gives a negative count.
				AV18diferencia = (short)(DateTimeUtil.DDiff(AV17Fecha,DateTimeUtil.ServerDate( context, "DEFAULT"))) ;
				break;
			}
			pr_default.close(2);
			AV31CAES_ReportadosStr = AV27CAES_Reportados.ToXml(false, true, "CAES_Reportados", "cfe.einvoice.example");
			cleanup();
		}

		protected void S1130( )
		{
			/* Using cursor P00CA5 */
			pr_default.execute(3, new Object[] {AV8EmpresaId, AV30EmpresaRUC, AV12CodCfe});
			// Rows come ordered by CAEDNro descending and the loop breaks after the first, so only
			// the range with the highest start number for this type is checked. If no row exists,
			// nothing is reported for the type.
			while ( (pr_default.getStatus(3) != 101) )
			{
				A1EmpresaId = P00CA5_A1EmpresaId[0] ;
				A141CAERucE = P00CA5_A141CAERucE[0] ;
				A142CAETCFE = P00CA5_A142CAETCFE[0] ;
				A148CAEFVD = P00CA5_A148CAEFVD[0] ;
				A145CAEHNro = P00CA5_A145CAEHNro[0] ;
				A149CAEUAS = P00CA5_A149CAEUAS[0] ;
				A144CAEDNro = P00CA5_A144CAEDNro[0] ;
				A143CAESerie = P00CA5_A143CAESerie[0] ;
				// Builds the parameter code from the trimmed type code: type 111, for example,
				// gives CAE_NUM_FIN_111, which S125 then looks up.
				AV14StrCodCfe = StringUtil.Trim( StringUtil.Str( AV12CodCfe, 10, 0));
				AV15EmpresaParametroCode = "CAE_NUM_FIN_"+AV14StrCodCfe;
				new prcdebug_x(context ).execute(  AV36Pgmname, AV15EmpresaParametroCode)
				;
				S125 ();
				if ( returnInSub )
				{
					pr_default.close(3);
					returnInSub = true;
					return;
				}
				// The threshold text from S125 is parsed as a number, so the default "25" gives
				// 25.
				AV16CantidadNumeros = (int)(NumberUtil.Val( AV19EmpresaParametroValor, ".")) ;
				AV11utilizoCae = true ;
				// Drops any time part of the expiry so the comparisons below count whole days.
				AV17Fecha = context.localUtil.YMDToD( DateTimeUtil.Year( A148CAEFVD), DateTimeUtil.Month( A148CAEFVD), DateTimeUtil.Day( A148CAEFVD));
				new prcdebug_x(context ).execute(  AV36Pgmname, "FVto CAE: "+context.localUtil.DToC( A148CAEFVD, 2, "/")+" Ultimo Numerador:"+StringUtil.Str( A149CAEUAS, 7, 0)+" Hasta Numero:"+StringUtil.Str( A145CAEHNro, 7, 0))
				;
				new prcdebug_x(context ).execute(  AV36Pgmname, "fecha calculada: "+context.localUtil.DToC( AV17Fecha, 2, "/"))
				;
				// Expired by date: the range is reported only when expiry was 1 to 6 days ago. For
				// example, expiry on the 10th with today the 13th gives a difference of 3 and is
				// reported with Dias -3. Ranges expired 7 or more days ago are not listed.
				if ( DateTimeUtil.ServerDate( context, "DEFAULT") > AV17Fecha )
				{
					if ( ( DateTimeUtil.DDiff(DateTimeUtil.ServerDate( context, "DEFAULT"),AV17Fecha) > 0 ) && ( DateTimeUtil.DDiff(DateTimeUtil.ServerDate( context, "DEFAULT"),AV17Fecha) < 7 ) )
					{
						AV28CAE_Reportado = new SdtCAES_Reportados_CAES_ReportadosItem(context);
						AV28CAE_Reportado.gxTpr_Dias = (short)(DateTimeUtil.DDiff(AV17Fecha,DateTimeUtil.ServerDate( context, "DEFAULT"))) ;
						AV28CAE_Reportado.gxTpr_Faltan = A145CAEHNro-A149CAEUAS ;
						AV28CAE_Reportado.gxTpr_Fv = AV17Fecha ;
						AV28CAE_Reportado.gxTpr_Hnro = A145CAEHNro ;
						AV28CAE_Reportado.gxTpr_Motivo = "CAE Vencido por fecha" ;
						AV28CAE_Reportado.gxTpr_Nomcfe = AV13NomCfe ;
						AV28CAE_Reportado.gxTpr_Tipocfe = AV12CodCfe ;
						AV27CAES_Reportados.Add(AV28CAE_Reportado.Clone(), 0);
					}
				}
				else
				{
					// Still in date: the range is reported when the last used number plus the
					// threshold reaches the range end. For example, CAEUAS 980, threshold 25 and
					// CAEHNro 1000 give 1005 >= 1000, with Faltan 20.
					if ( A149CAEUAS+AV16CantidadNumeros >= A145CAEHNro )
					{
						AV28CAE_Reportado = new SdtCAES_Reportados_CAES_ReportadosItem(context);
						AV28CAE_Reportado.gxTpr_Dias = (short)(DateTimeUtil.DDiff(AV17Fecha,DateTimeUtil.ServerDate( context, "DEFAULT"))) ;
						AV28CAE_Reportado.gxTpr_Faltan = A145CAEHNro-A149CAEUAS ;
						AV28CAE_Reportado.gxTpr_Fv = AV17Fecha ;
						AV28CAE_Reportado.gxTpr_Hnro = A145CAEHNro ;
						AV29Motivo = "faltan menos de "+AV19EmpresaParametroValor+" numeros para terminar el CAE.";
						AV28CAE_Reportado.gxTpr_Motivo = AV29Motivo ;
						AV28CAE_Reportado.gxTpr_Nomcfe = AV13NomCfe ;
						AV28CAE_Reportado.gxTpr_Tipocfe = AV12CodCfe ;
						AV27CAES_Reportados.Add(AV28CAE_Reportado.Clone(), 0);
					}
					else
					{
						// Otherwise the range is reported when the raw expiry value falls within
						// 10 days of today: today the 1st and expiry the 8th gives 11th >= 8th,
						// with Dias 7. The branches exclude each other, so at most one reason is
						// recorded per type.
						if ( DateTimeUtil.DAdd(DateTimeUtil.ServerDate( context, "DEFAULT"), 10) >= A148CAEFVD )
						{
							AV28CAE_Reportado = new SdtCAES_Reportados_CAES_ReportadosItem(context);
							AV28CAE_Reportado.gxTpr_Dias = (short)(DateTimeUtil.DDiff(AV17Fecha,DateTimeUtil.ServerDate( context, "DEFAULT"))) ;
							AV28CAE_Reportado.gxTpr_Faltan = A145CAEHNro-A149CAEUAS ;
							AV28CAE_Reportado.gxTpr_Fv = AV17Fecha ;
							AV28CAE_Reportado.gxTpr_Hnro = A145CAEHNro ;
							AV29Motivo = "En menos de 10 dias se vence el CAE por fecha";
							AV28CAE_Reportado.gxTpr_Motivo = AV29Motivo ;
							AV28CAE_Reportado.gxTpr_Nomcfe = AV13NomCfe ;
							AV28CAE_Reportado.gxTpr_Tipocfe = AV12CodCfe ;
							AV27CAES_Reportados.Add(AV28CAE_Reportado.Clone(), 0);
						}
					}
				}
				break;
			}
			pr_default.close(3);
		}

		protected void S125( )
		{
			// Default threshold used when no EmpresaParametro row exists for this company and
			// code.
			AV19EmpresaParametroValor = "25" ;
			/* Using cursor P00CA6 */
			pr_default.execute(4, new Object[] {AV8EmpresaId, AV15EmpresaParametroCode});
			// Only the first matching row is read, and its value replaces the default as text.
			while ( (pr_default.getStatus(4) != 101) )
			{
				A410EmpresaParametroCode = P00CA6_A410EmpresaParametroCode[0] ;
				A1EmpresaId = P00CA6_A1EmpresaId[0] ;
				A411EmpresaParametroValor = P00CA6_A411EmpresaParametroValor[0] ;
				AV19EmpresaParametroValor = A411EmpresaParametroValor ;
				new prcdebug_x(context ).execute(  AV36Pgmname, AV15EmpresaParametroCode+" "+AV19EmpresaParametroValor)
				;
				break;
			}
			pr_default.close(4);
		}

		public void cleanup( )
		{
			CloseOpenCursors();
			// Connections are closed only for a standalone instance, and exitApplication is then
			// called in both cases.
			if ( IsMain )
			{
				context.CloseConnections();
			}
			exitApplication();
		}

		protected void CloseOpenCursors( )
		{
		}

		public override void initialize( )
		{
			AV27CAES_Reportados = new GxObjectCollection( context, "CAES_Reportados.CAES_ReportadosItem", "cfe.einvoice.example", "SdtCAES_Reportados_CAES_ReportadosItem", "GeneXus.Programs");
			scmdbuf = "";
			P00CA2_A1EmpresaId = new long[1] ;
			P00CA2_A169EmpresaRUC = new long[1] ;
			P00CA3_A141CAERucE = new long[1] ;
			P00CA3_A1EmpresaId = new long[1] ;
			P00CA3_A142CAETCFE = new short[1] ;
			AV13NomCfe = "";
			AV36Pgmname = "";
			P00CA4_A1EmpresaId = new long[1] ;
			P00CA4_A488CertificadoEmpresa = new short[1] ;
			P00CA4_n488CertificadoEmpresa = new bool[] {false} ;
			P00CA4_A348CertificadoActivo = new short[1] ;
			P00CA4_A347CertificadoFechaFin = new DateTime[] {DateTime.MinValue} ;
			P00CA4_A354CertificadoThumbPrint = new string[] {""} ;
			A347CertificadoFechaFin = DateTime.MinValue;
			A354CertificadoThumbPrint = "";
			AV17Fecha = DateTime.MinValue;
			P00CA5_A1EmpresaId = new long[1] ;
			P00CA5_A141CAERucE = new long[1] ;
			P00CA5_A142CAETCFE = new short[1] ;
			P00CA5_A148CAEFVD = new DateTime[] {DateTime.MinValue} ;
			P00CA5_A145CAEHNro = new int[1] ;
			P00CA5_A149CAEUAS = new int[1] ;
			P00CA5_A144CAEDNro = new int[1] ;
			P00CA5_A143CAESerie = new string[] {""} ;
			A148CAEFVD = DateTime.MinValue;
			A143CAESerie = "";
			AV14StrCodCfe = "";
			AV15EmpresaParametroCode = "";
			AV19EmpresaParametroValor = "";
			AV28CAE_Reportado = new SdtCAES_Reportados_CAES_ReportadosItem(context);
			AV29Motivo = "";
			P00CA6_A410EmpresaParametroCode = new string[] {""} ;
			P00CA6_A1EmpresaId = new long[1] ;
			P00CA6_A411EmpresaParametroValor = new string[] {""} ;
			A410EmpresaParametroCode = "";
			A411EmpresaParametroValor = "";
			// Each inner array lists the single-element buffers for one cursor, in the same order
			// as getCursors and in the slot order that getResults writes to. Reordering either
			// side shifts values into the wrong fields.
			pr_default = new DataStoreProvider(context, new GeneXus.Programs.vrf_caes_firmadigital__default(),
				new Object[][] {
					new Object[] {
					P00CA2_A1EmpresaId, P00CA2_A169EmpresaRUC
					}
					, new Object[] {
					P00CA3_A141CAERucE, P00CA3_A1EmpresaId, P00CA3_A142CAETCFE
					}
					, new Object[] {
					P00CA4_A1EmpresaId, P00CA4_A488CertificadoEmpresa, P00CA4_n488CertificadoEmpresa, P00CA4_A348CertificadoActivo, P00CA4_A347CertificadoFechaFin, P00CA4_A354CertificadoThumbPrint
					}
					, new Object[] {
					P00CA5_A1EmpresaId, P00CA5_A141CAERucE, P00CA5_A142CAETCFE, P00CA5_A148CAEFVD, P00CA5_A145CAEHNro, P00CA5_A149CAEUAS, P00CA5_A144CAEDNro, P00CA5_A143CAESerie
					}
					, new Object[] {
					P00CA6_A410EmpresaParametroCode, P00CA6_A1EmpresaId, P00CA6_A411EmpresaParametroValor
					}
				}
			);
			// Program name sent with every debug message.
			AV36Pgmname = "Vrf_Caes_FirmaDigital";
			context.Gx_err = 0;
		}

		/// <summary>
		/// Days left on the active certificate. It stays 0 if no certificate is found.
		/// </summary>
		private short AV18diferencia ;
		private short A142CAETCFE ;
		private short AV12CodCfe ;
		private short A488CertificadoEmpresa ;
		private short A348CertificadoActivo ;
		private int A145CAEHNro ;
		private int A149CAEUAS ;
		private int A144CAEDNro ;
		private int AV16CantidadNumeros ;
		private long AV8EmpresaId ;
		private long AV30EmpresaRUC ;
		private long A1EmpresaId ;
		private long A169EmpresaRUC ;
		private long A141CAERucE ;
		private string scmdbuf ;
		private string AV36Pgmname ;
		private string AV14StrCodCfe ;
		private DateTime A347CertificadoFechaFin ;
		private DateTime AV17Fecha ;
		private DateTime A148CAEFVD ;
		private bool AV11utilizoCae ;
		private bool returnInSub ;
		private bool n488CertificadoEmpresa ;
		private string AV31CAES_ReportadosStr = "" ;
		private string AV13NomCfe ;
		private string A354CertificadoThumbPrint ;
		private string A143CAESerie ;
		private string AV15EmpresaParametroCode ;
		private string AV19EmpresaParametroValor ;
		private string AV29Motivo ;
		private string A410EmpresaParametroCode ;
		private string A411EmpresaParametroValor ;
		private IGxDataStore dsCouldAPP ;
		private IGxDataStore dsDefault ;
		private IDataStoreProvider pr_default ;
		private long[] P00CA2_A1EmpresaId ;
		private long[] P00CA2_A169EmpresaRUC ;
		private long[] P00CA3_A141CAERucE ;
		private long[] P00CA3_A1EmpresaId ;
		private short[] P00CA3_A142CAETCFE ;
		private long[] P00CA4_A1EmpresaId ;
		private short[] P00CA4_A488CertificadoEmpresa ;
		private bool[] P00CA4_n488CertificadoEmpresa ;
		private short[] P00CA4_A348CertificadoActivo ;
		private DateTime[] P00CA4_A347CertificadoFechaFin ;
		private string[] P00CA4_A354CertificadoThumbPrint ;
		private long[] P00CA5_A1EmpresaId ;
		private long[] P00CA5_A141CAERucE ;
		private short[] P00CA5_A142CAETCFE ;
		private DateTime[] P00CA5_A148CAEFVD ;
		private int[] P00CA5_A145CAEHNro ;
		private int[] P00CA5_A149CAEUAS ;
		private int[] P00CA5_A144CAEDNro ;
		private string[] P00CA5_A143CAESerie ;
		private string[] P00CA6_A410EmpresaParametroCode ;
		private long[] P00CA6_A1EmpresaId ;
		private string[] P00CA6_A411EmpresaParametroValor ;
		private string aP1_CAES_ReportadosStr ;
		private short aP2_diferencia ;
		/// <summary>
		/// Holds the items added by S1130, which are serialized at the end of executePrivate.
		/// </summary>
		[ObjectCollection(ItemType=typeof( SdtCAES_Reportados_CAES_ReportadosItem ))]
		private IGxCollection AV27CAES_Reportados ;
		private SdtCAES_Reportados_CAES_ReportadosItem AV28CAE_Reportado ;
	}

	/// <summary>
	/// Supplies the SQL for the five cursors, by index 0 to 4, and copies each fetched row into the
	/// buffers registered in initialize.
	/// </summary>
	public class vrf_caes_firmadigital__default : IDataStoreHelper
	{
		public CursorDef[] getCursors( )
		{
			return new CursorDef[] {
				new CursorDef("P00CA2", "SELECT EmpresaId, EmpresaRUC FROM Empresa WHERE EmpresaId = @AV8EmpresaId", "@AV8EmpresaId")
				,new CursorDef("P00CA3", "SELECT DISTINCT CAERucE, EmpresaId, CAETCFE FROM CAE WHERE EmpresaId = @AV8EmpresaId and CAERucE = @AV30EmpresaRUC ORDER BY CAETCFE", "@AV8EmpresaId", "@AV30EmpresaRUC")
				,new CursorDef("P00CA4", "SELECT EmpresaId, CertificadoEmpresa, CertificadoActivo, CertificadoFechaFin, CertificadoThumbPrint FROM Certificado WHERE EmpresaId = @AV8EmpresaId and CertificadoActivo = 1", "@AV8EmpresaId")
				,new CursorDef("P00CA5", "SELECT EmpresaId, CAERucE, CAETCFE, CAEFVD, CAEHNro, CAEUAS, CAEDNro, CAESerie FROM CAE WHERE EmpresaId = @AV8EmpresaId and CAERucE = @AV30EmpresaRUC and CAETCFE = @AV12CodCfe ORDER BY CAEDNro DESC", "@AV8EmpresaId", "@AV30EmpresaRUC", "@AV12CodCfe")
				,new CursorDef("P00CA6", "SELECT EmpresaParametroCode, EmpresaId, EmpresaParametroValor FROM EmpresaParametro WHERE EmpresaId = @AV8EmpresaId and EmpresaParametroCode = @AV15EmpresaParametroCode", "@AV8EmpresaId", "@AV15EmpresaParametroCode")
			};
		}

		public void getResults( int cursor ,
								System.Data.IDataRecord rslt ,
								Object[] buf )
		{
			// Each case writes column values into element 0 of the matching buffer arrays,
			// overwriting the previous row.
			switch ( cursor )
			{
					case 0 :
						((long[]) buf[0])[0] = rslt.GetInt64(0);
						((long[]) buf[1])[0] = rslt.GetInt64(1);
						return;
					case 1 :
						((long[]) buf[0])[0] = rslt.GetInt64(0);
						((long[]) buf[1])[0] = rslt.GetInt64(1);
						((short[]) buf[2])[0] = rslt.GetInt16(2);
						return;
					// CertificadoEmpresa may be NULL. Its null flag goes to slot 2 and its value
					// slot gets 0, matching the order of the P00CA4 buffers.
					case 2 :
						((long[]) buf[0])[0] = rslt.GetInt64(0);
						((bool[]) buf[2])[0] = rslt.IsDBNull(1);
						((short[]) buf[1])[0] = (short)(rslt.IsDBNull(1) ? 0 : rslt.GetInt16(1));
						((short[]) buf[3])[0] = rslt.GetInt16(2);
						((DateTime[]) buf[4])[0] = rslt.GetDateTime(3);
						((string[]) buf[5])[0] = rslt.GetString(4);
						return;
					case 3 :
						((long[]) buf[0])[0] = rslt.GetInt64(0);
						((long[]) buf[1])[0] = rslt.GetInt64(1);
						((short[]) buf[2])[0] = rslt.GetInt16(2);
						((DateTime[]) buf[3])[0] = rslt.GetDateTime(3);
						((int[]) buf[4])[0] = rslt.GetInt32(4);
						((int[]) buf[5])[0] = rslt.GetInt32(5);
						((int[]) buf[6])[0] = rslt.GetInt32(6);
						((string[]) buf[7])[0] = rslt.GetString(7);
						return;
					case 4 :
						((string[]) buf[0])[0] = rslt.GetString(0);
						((long[]) buf[1])[0] = rslt.GetInt64(1);
						((string[]) buf[2])[0] = rslt.GetString(2);
						return;
			}
		}

	}

}
