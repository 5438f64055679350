/*
 * Forwards a program name and a text message to the class aprcdebug_x, which is loaded at run time
 * through ClassLoader.Execute and given the current context, so callers can emit debug text
 * without a compile-time reference to that class. execute makes the call on the caller's thread,
 * while executeSubmit queues a fresh instance on the thread pool. Both paths end in cleanup, which
 * closes connections only for an instance that created its own context.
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
using GeneXus.Data.NTier;
using System.Threading;
namespace GeneXus.Programs {
	public class prcdebug_x : GXProcedure
	{
		public prcdebug_x( )
		{
			// Parameterless construction owns a new context, so IsMain is true and cleanup later
			// closes its connections.
			context = new GxContext( );
			DataStoreUtil.LoadDataStores( context);
			dsCouldAPP = context.GetDataStore("CouldAPP");
			dsDefault = context.GetDataStore("Default");
			IsMain = true;
		}

		public prcdebug_x( IGxContext context )
		{
			// Sharing the caller's context leaves IsMain false, so cleanup does not close
			// connections the caller still uses.
			this.context = context;
			IsMain = false;
			dsCouldAPP = context.GetDataStore("CouldAPP");
			dsDefault = context.GetDataStore("Default");
		}

		public void release( )
		{
		}

		public void execute( string aP0_progName ,
							 string aP1_Text )
		{
			this.AV2progName = aP0_progName;
			this.AV3Text = aP1_Text;
			initialize();
			executePrivate();
		}

		public void executeSubmit( string aP0_progName ,
								   string aP1_Text )
		{
			prcdebug_x objprcdebug_x;
			objprcdebug_x = new prcdebug_x();
			objprcdebug_x.AV2progName = aP0_progName;
			objprcdebug_x.AV3Text = aP1_Text;
			// The queued instance builds its own context, so the submit configuration is copied
			// into it from this context before the work is queued.
			objprcdebug_x.context.SetSubmitInitialConfig(context);
			objprcdebug_x.initialize();
			ThreadPool.QueueUserWorkItem( new WaitCallback( executePrivateCatch ), objprcdebug_x);
		}

		void executePrivateCatch( object stateInfo )
		{
			try
			{
				((prcdebug_x)stateInfo).executePrivate();
			}
			catch ( Exception e )
			{
				// Failures on the pool thread are logged to the event log and not rethrown, as a
				// rethrow there would end the process.
				GXUtil.SaveToEventLog("Design", e);
			}
		}

		void executePrivate( )
		{
			args = new Object[] {AV2progName,AV3Text} ;
			try
			{
				ClassLoader.Execute("aprcdebug_x","GeneXus.Programs.aprcdebug_x", new Object[] {context }, "execute", args);
			}
			finally
			{
				// Placed in finally so connections are released even when the loaded class throws.
				cleanup();
			}
		}

		public void cleanup( )
		{
			CloseOpenCursors();
			if ( IsMain )
			{
				context.CloseConnections();
			}
		}

		protected void CloseOpenCursors( )
		{
		}

		public override void initialize( )
		{
			context.Gx_err = 0;
		}

		private object[] args ;
		private string AV3Text ;
		private string AV2progName ;
		private IGxDataStore dsCouldAPP ;
		private IGxDataStore dsDefault ;
	}

}
