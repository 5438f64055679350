/*
 * Holds one reported range as seven fields, each behind a property whose XmlElement attribute sets
 * its element name, so an XML serializer writes the item as child elements under those names. Only
 * the context constructor runs initialize, which puts the two strings at empty and FV at
 * DateTime.MinValue, while the numbers stay zero.
 */
using System;
using System.Xml.Serialization;
using GeneXus.Application;
namespace GeneXus.Programs {
	/// <summary>
	/// One reported CAE range: its voucher type, expiry date, top number, the days and numbers left,
	/// and the reason it is reported.
	/// </summary>
	[XmlType(TypeName = "CAES_Reportados.CAES_ReportadosItem", Namespace = "cfe.einvoice.example")]
	public class SdtCAES_Reportados_CAES_ReportadosItem
	{
		public SdtCAES_Reportados_CAES_ReportadosItem( )
		{
		}

		public SdtCAES_Reportados_CAES_ReportadosItem( IGxContext context )
		{
			this.context = context;
			initialize();
		}

		/// <summary>
		/// A shallow copy: the copy shares the context reference, and since the other fields are
		/// values or strings, setting a property on the copy leaves the original unchanged.
		/// </summary>
		public SdtCAES_Reportados_CAES_ReportadosItem Clone( )
		{
			return (SdtCAES_Reportados_CAES_ReportadosItem)(MemberwiseClone()) ;
		}

		[XmlElement(ElementName = "Dias")]
		public short gxTpr_Dias
		{
			get { return gxTv_Dias ; }
			set { gxTv_Dias = value; }
		}

		[XmlElement(ElementName = "Faltan")]
		public long gxTpr_Faltan
		{
			get { return gxTv_Faltan ; }
			set { gxTv_Faltan = value; }
		}

		/// <summary>
		/// The date type writes FV as year-month-day with no time, as in 2025-01-31.
		/// </summary>
		[XmlElement(ElementName = "FV", DataType = "date")]
		public DateTime gxTpr_Fv
		{
			get { return gxTv_Fv ; }
			set { gxTv_Fv = value; }
		}

		[XmlElement(ElementName = "HNro")]
		public long gxTpr_Hnro
		{
			get { return gxTv_Hnro ; }
			set { gxTv_Hnro = value; }
		}

		[XmlElement(ElementName = "Motivo")]
		public string gxTpr_Motivo
		{
			get { return gxTv_Motivo ; }
			set { gxTv_Motivo = value; }
		}

		[XmlElement(ElementName = "NomCFE")]
		public string gxTpr_Nomcfe
		{
			get { return gxTv_Nomcfe ; }
			set { gxTv_Nomcfe = value; }
		}

		[XmlElement(ElementName = "TipoCFE")]
		public short gxTpr_Tipocfe
		{
			get { return gxTv_Tipocfe ; }
			set { gxTv_Tipocfe = value; }
		}

		public void initialize( )
		{
			gxTv_Fv = DateTime.MinValue;
			gxTv_Motivo = "";
			gxTv_Nomcfe = "";
		}

		protected short gxTv_Dias ;
		protected long gxTv_Faltan ;
		protected DateTime gxTv_Fv ;
		protected long gxTv_Hnro ;
		protected string gxTv_Motivo ;
		protected string gxTv_Nomcfe ;
		protected short gxTv_Tipocfe ;
		/// <summary>
		/// Set only by the context constructor and read by no member here.
		/// </summary>
		protected IGxContext context ;
	}

}
