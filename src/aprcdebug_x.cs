using System;
using GeneXus.Application;
using GeneXus.Procedure;
using GeneXus.Data;
namespace GeneXus.Programs {
	/// <summary>
	/// Writes a program name and a text line to standard error, so that standard output carries the
	/// report alone.
	/// </summary>
	public class aprcdebug_x : GXProcedure
	{
		public aprcdebug_x( )
		{
			context = new GxContext( );
			DataStoreUtil.LoadDataStores( context);
			IsMain = true;
		}

		public aprcdebug_x( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		public void execute( string aP0_progName ,
							 string aP1_Text )
		{
			this.AV2progName = aP0_progName;
			this.AV3Text = aP1_Text;
			initialize();
			executePrivate();
		}

		void executePrivate( )
		{
			Console.Error.WriteLine( AV2progName+": "+AV3Text);
			cleanup();
		}

		public void cleanup( )
		{
			if ( IsMain )
			{
				context.CloseConnections();
			}
		}

		public override void initialize( )
		{
			context.Gx_err = 0;
		}

		private string AV3Text ;
		private string AV2progName ;
	}

}
