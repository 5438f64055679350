// Stand-in for the GeneXus .NET runtime: the context, procedures, data stores and utilities that src/ calls,
// with SQLite (Microsoft.Data.Sqlite) as the database.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using GeneXus.Application;
using GeneXus.Data;
using Microsoft.Data.Sqlite;

namespace GeneXus.Application
{
	public interface IGxContext
	{
		short Gx_err { get; set; }
		LocalUtil localUtil { get; }
		IGxDataStore GetDataStore(string name);
		void CloseConnections();
		void SetSubmitInitialConfig(IGxContext caller);
		void SetDefaultTheme(string name);
	}

	public class GxContext : IGxContext
	{
		readonly Dictionary<string, IGxDataStore> stores = new(StringComparer.OrdinalIgnoreCase);
		public short Gx_err { get; set; }
		public LocalUtil localUtil { get; } = new();
		public string Theme { get; private set; }

		public IGxDataStore GetDataStore(string name)
		{
			if (!stores.TryGetValue(name, out var store)) stores[name] = store = new GxDataStore(name);
			return store;
		}

		public void CloseConnections() { foreach (var store in stores.Values) store.Close(); }

		// The new context takes the caller's data-store settings, so a submitted copy reads the same database.
		public void SetSubmitInitialConfig(IGxContext caller)
		{
			foreach (var name in ((GxContext)caller).stores.Keys) GetDataStore(name).ConnectionString = caller.GetDataStore(name).ConnectionString;
		}

		public void SetDefaultTheme(string name) => Theme = name;
	}

	public class LocalUtil
	{
		public DateTime YMDToD(int year, int month, int day) => new(year, month, day);

		// Format 2: day, month, two-digit year.
		public string DToC(DateTime date, int format, string separator) => $"{date.Day:00}{separator}{date.Month:00}{separator}{date.Year % 100:00}";
	}
}

namespace GeneXus.Procedure
{
	public abstract class GXProcedure
	{
		public IGxContext context;
		protected bool IsMain;

		public abstract void initialize();

		// A main procedure made its own context and releases it; one on a caller's context leaves it open.
		protected void exitApplication() { if (IsMain) context.CloseConnections(); }
	}
}

namespace GeneXus.Data
{
	public interface IGxDataStore
	{
		string ConnectionString { get; set; }
		SqliteConnection Connection { get; }
		void Close();
	}

	public class GxDataStore(string name) : IGxDataStore
	{
		SqliteConnection connection;
		public string ConnectionString { get; set; }

		// Opens on first use, so a store that is never used needs no setting.
		public SqliteConnection Connection
		{
			get
			{
				if (connection != null) return connection;
				if (string.IsNullOrEmpty(ConnectionString))
					throw new InvalidOperationException($"Data store {name} has no connection: set {DataStoreUtil.Variable(name)}, e.g. Data Source=cfe.db");
				connection = new SqliteConnection(ConnectionString);
				connection.Open();
				return connection;
			}
		}

		public void Close() { connection?.Dispose(); connection = null; }
	}

	public static class DataStoreUtil
	{
		public static string Variable(string store) => "GX_CONNECTION_" + store.ToUpperInvariant();

		public static void LoadDataStores(IGxContext context)
		{
			foreach (var name in new[] { "Default", "CouldAPP" })
				context.GetDataStore(name).ConnectionString = Environment.GetEnvironmentVariable(Variable(name));
		}
	}
}

namespace GeneXus.Data.NTier
{
	public class CursorDef(string name, string sql, params string[] parms)
	{
		public string Name => name;
		public string Sql => sql;
		public string[] Parms => parms;
	}

	// A procedure's data helper: the SQL of its cursors, and how one row goes into a cursor's buffers.
	public interface IDataStoreHelper
	{
		CursorDef[] getCursors();
		void getResults(int cursor, IDataRecord rslt, object[] buf);
	}

	public interface IDataStoreProvider
	{
		void execute(int cursor, object[] parms);
		int getStatus(int cursor);
		void readNext(int cursor);
		void close(int cursor);
	}

	public class DataStoreProvider : IDataStoreProvider
	{
		readonly IGxContext context;
		readonly IDataStoreHelper helper;
		readonly object[][] buffers;
		readonly CursorDef[] cursors;
		readonly SqliteDataReader[] readers;
		readonly int[] status;

		public DataStoreProvider(IGxContext context, IDataStoreHelper helper, object[][] buffers)
		{
			this.context = context;
			this.helper = helper;
			this.buffers = buffers;
			cursors = helper.getCursors();
			readers = new SqliteDataReader[cursors.Length];
			status = new int[cursors.Length];
		}

		public void execute(int cursor, object[] parms)
		{
			close(cursor);
			var command = context.GetDataStore("Default").Connection.CreateCommand();
			command.CommandText = cursors[cursor].Sql;
			for (int i = 0; i < parms.Length; i++) command.Parameters.AddWithValue(cursors[cursor].Parms[i], parms[i]);
			readers[cursor] = command.ExecuteReader();
			readNext(cursor);
		}

		// 101: no row is there.
		public int getStatus(int cursor) => status[cursor];

		public void readNext(int cursor)
		{
			status[cursor] = readers[cursor]?.Read() == true ? 0 : 101;
			if (status[cursor] == 0) helper.getResults(cursor, readers[cursor], buffers[cursor]);
		}

		public void close(int cursor) { readers[cursor]?.Dispose(); readers[cursor] = null; }
	}
}

namespace GeneXus.Metadata
{
	public static class ClassLoader
	{
		// Finds the class in the named assembly where one is beside the program, else in those already loaded.
		public static object Execute(string assembly, string className, object[] ctorArgs, string method, object[] args)
		{
			var file = Path.Combine(AppContext.BaseDirectory, assembly + ".dll");
			var type = (File.Exists(file) ? Assembly.LoadFrom(file).GetType(className) : null)
				?? AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).FirstOrDefault(t => t != null)
				?? throw new TypeLoadException("Class not found: " + className);
			return type.GetMethod(method).Invoke(Activator.CreateInstance(type, ctorArgs), args);
		}
	}
}

namespace GeneXus.Utils
{
	public static class GXUtil
	{
		public static void SaveToEventLog(string source, Exception e) => Console.Error.WriteLine($"{source}: {e}");
	}

	public static class StringUtil
	{
		// Right-aligned in length and rounded to decimals; length asterisks when it does not fit.
		public static string Str(decimal value, int length, int decimals)
		{
			var text = Math.Round(value, decimals, MidpointRounding.AwayFromZero).ToString("F" + decimals, CultureInfo.InvariantCulture);
			return text.Length > length ? new string('*', length) : text.PadLeft(length);
		}

		public static string Trim(string text) => text.Trim();
	}

	public static class NumberUtil
	{
		public static decimal Val(string text, string separator) =>
			decimal.TryParse(text, NumberStyles.Float, new NumberFormatInfo { NumberDecimalSeparator = separator }, out var value) ? value : 0;
	}

	public static class DateTimeUtil
	{
		public static int Year(DateTime date) => date.Year;
		public static int Month(DateTime date) => date.Month;
		public static int Day(DateTime date) => date.Day;
		// Whole days from b to a.
		public static int DDiff(DateTime a, DateTime b) => (a.Date - b.Date).Days;
		public static DateTime DAdd(DateTime date, int days) => date.AddDays(days);
		public static DateTime ServerDate(IGxContext context, string store) => DateTime.Today;
	}

	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class ObjectCollectionAttribute : Attribute
	{
		public Type ItemType { get; set; }
	}

	public interface IGxCollection
	{
		void Add(object item, int index);
		string ToXml(bool includeHeader, bool includeState, string name, string ns);
	}

	public class GxObjectCollection : IGxCollection
	{
		// A serializer made with a root override is not cached by .NET and would load a new assembly on every call.
		static readonly ConcurrentDictionary<(Type, string, string), XmlSerializer> Serializers = new();
		readonly List<object> items = new();
		readonly string itemName;

		public GxObjectCollection(IGxContext context, string itemName, string itemNamespace, string typeName, string typeNamespace) => this.itemName = itemName;

		// Index 0 appends.
		public void Add(object item, int index) => items.Add(item);

		// <name xmlns="ns"> holding one element per item, named by the part of the item name after the dot.
		public string ToXml(bool includeHeader, bool includeState, string name, string ns)
		{
			var text = new StringBuilder();
			using (var writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = !includeHeader }))
			{
				writer.WriteStartElement(name, ns);
				var prefixes = new XmlSerializerNamespaces();
				prefixes.Add("", ns);
				XmlSerializer serializer = null;
				foreach (var item in items)
				{
					serializer ??= Serializers.GetOrAdd((item.GetType(), itemName, ns), key => new XmlSerializer(key.Item1, new XmlRootAttribute(key.Item2.Split('.').Last()) { Namespace = key.Item3 }));
					serializer.Serialize(writer, item, prefixes);
				}
				writer.WriteEndElement();
			}
			return text.ToString();
		}
	}
}
