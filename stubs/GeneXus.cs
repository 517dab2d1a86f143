// Stand-in for the runtime that src is written against, which no registry serves: only the members that src calls.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GeneXus.Application;
using GeneXus.Utils;
namespace GeneXus.Application
{
	public interface IGxContext
	{
		int Gx_err { get; set; }
		void SetDefaultTheme( string theme );
		void SetSubmitInitialConfig( IGxContext context );
		void CloseConnections( );
	}

	public class GxContext : IGxContext
	{
		public int Gx_err { get; set; }
		public string Theme ;
		public void SetDefaultTheme( string theme )
		{
			Theme = theme;
		}
		public void SetSubmitInitialConfig( IGxContext context )
		{
			Theme = (context as GxContext)?.Theme;
		}
		// This program declares no data store, so there is no connection to open or close.
		public void CloseConnections( )
		{
		}
	}
}
namespace GeneXus.Data.NTier
{
	public static class DataStoreUtil
	{
		public static void LoadDataStores( IGxContext context )
		{
		}
	}
}
namespace GeneXus.Procedure
{
	public abstract class GXProcedure
	{
		protected IGxContext context ;
		protected bool IsMain ;
		public msglist GX_msglist = new msglist();
		public abstract void initialize( );
		public abstract void cleanup( );
		// The run's exception stays in its task, so a failed run does not end the caller's process.
		protected void Submit( Action<object> callback, object state )
		{
			Task.Run(() => callback(state));
		}
		// A called or submitted procedure runs inside its caller's process, which goes on.
		protected void ExitApp( )
		{
		}
	}
}
namespace GeneXus.Utils
{
	public static class GXUtil
	{
		public static void SaveToEventLog( string source, Exception e )
		{
			Console.Error.WriteLine(source + ": " + e);
		}
	}

	public class msglist : List<string>
	{
		public void addItem( string message )
		{
			Add(message);
		}
	}
}
