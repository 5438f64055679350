/*
 * Builds one temporary SQLite database from schema.sql in the static constructor and runs the
 * program on it, both through its entry point with the console redirected and through execute,
 * executeUdp and executeSubmit. The tests then compare standard output with a fixed XML report and
 * day count, and search standard error for trace lines. The submit tests return before the work is
 * done, so they poll standard error for up to ten seconds.
 */
using System;
using System.IO;
using System.Threading;
using GeneXus.Programs;
using Microsoft.Data.Sqlite;
using Xunit;

public class CfeTests
{
	static readonly DateTime Today = DateTime.Today;

	/// <summary>
	/// FV is today plus dias, HNro is fixed at 10000 and NomCFE repeats the type number. Each
	/// expected Faltan equals 10000 minus the row's seventh value, so type 111 with 9980 gives 20.
	/// </summary>
	static string Item(int dias, int faltan, string motivo, int tipo) =>
		$"<CAES_ReportadosItem><Dias>{dias}</Dias><Faltan>{faltan}</Faltan><FV>{Today.AddDays(dias):yyyy-MM-dd}</FV><HNro>10000</HNro><Motivo>{motivo}</Motivo><NomCFE>{tipo}</NomCFE><TipoCFE>{tipo}</TipoCFE></CAES_ReportadosItem>";

	/// <summary>
	/// The four items must appear in this order, and none of the other inserted rows may appear.
	/// </summary>
	static readonly string Report = "<CAES_Reportados xmlns=\"cfe.einvoice.example\">"
		+ Item(-3, 9990, "CAE Vencido por fecha", 101)
		+ Item(100, 20, "faltan menos de 25 numeros para terminar el CAE.", 111)
		+ Item(100, 80, "faltan menos de 100 numeros para terminar el CAE.", 112)
		+ Item(5, 9990, "En menos de 10 dias se vence el CAE por fecha", 113)
		+ "</CAES_Reportados>";

	// Company 1 (RUC 11) has one due range per rule and ranges that must not be read; company 2 (RUC 22) has
	// one range that only a company parameter would report.
	static CfeTests()
	{
		// Each run uses a new file, so no rows are left over from an earlier run. The variable
		// must be set before any context is created, because LoadDataStores reads it then.
		var source = "Data Source=" + Path.Combine(Path.GetTempPath(), $"cfe-{Guid.NewGuid()}.db");
		Environment.SetEnvironmentVariable("GX_CONNECTION_DEFAULT", source);
		using var connection = new SqliteConnection(source);
		connection.Open();
		var command = connection.CreateCommand();
		command.CommandText = File.ReadAllText("schema.sql") + @"
INSERT INTO Empresa VALUES (1, 11), (2, 22);
INSERT INTO CAE VALUES (11, 101, 'A', 5001, 10000, date(@today, '-3 days'), 10, 1),
	(11, 101, 'A', 1, 5000, date(@today, '+100 days'), 4999, 1),
	(11, 102, 'A', 1, 10000, date(@today, '-10 days'), 10, 1),
	(11, 111, 'A', 1, 10000, date(@today, '+100 days'), 9980, 1),
	(11, 112, 'A', 1, 10000, date(@today, '+100 days'), 9920, 1),
	(11, 113, 'A', 1, 10000, date(@today, '+5 days'), 10, 1),
	(11, 181, 'A', 1, 10000, date(@today, '+30 days'), 10, 1),
	(22, 121, 'A', 1, 10000, date(@today, '-3 days'), 9999, 1),
	(11, 122, 'A', 1, 10000, date(@today, '-3 days'), 9999, 2),
	(22, 112, 'A', 1, 10000, date(@today, '+100 days'), 9920, 2);
INSERT INTO EmpresaParametro VALUES (1, 'CAE_NUM_FIN_112', '100');
INSERT INTO Certificado VALUES (1, 'A1', NULL, 0, date(@today, '+400 days')), (1, 'B2', NULL, 1, date(@today, '+45 days'));";
		// SQLite's date offsets count from the same day as Today in Item, so the stored dates
		// match the expected FV values.
		command.Parameters.AddWithValue("@today", Today.ToString("yyyy-MM-dd"));
		command.ExecuteNonQuery();
	}

	static (int, string, string) Start(params string[] args)
	{
		StringWriter output = new(), error = new();
		Console.SetOut(output);
		Console.SetError(error);
		// Calls the entry point as the command line would, and the console stays redirected to
		// these writers after the call returns.
		var rc = (int)typeof(vrf_caes_firmadigital).Assembly.EntryPoint.Invoke(null, new object[] { args });
		return (rc, output.ToString(), error.ToString());
	}

	[Fact]
	public void Start_PrintsTheReportAndTheCertificateDays_WithTheTraceOnStandardError()
	{
		var (rc, output, error) = Start("1");
		Assert.Equal((0, Report + "\n45\n"), (rc, output));
		Assert.Contains("Vrf_Caes_FirmaDigital: CFE a revisar: 101\n", error);
		Assert.Contains("Vrf_Caes_FirmaDigital: CAE_NUM_FIN_112 100\n", error);
	}

	[Fact]
	public void Start_WithoutANumericCompanyId_PrintsTheUsage()
	{
		Assert.Equal(1, Start().Item1);
		var (rc, output, error) = Start("x");
		Assert.Equal((1, ""), (rc, output));
		Assert.StartsWith("usage:", error);
	}

	[Theory]
	[InlineData(2)]
	[InlineData(99)]
	public void Execute_ReportsNothingAndNoDays_ForARangeUnderTheDefaultCountOrAnUnknownCompany(long empresaId)
	{
		new vrf_caes_firmadigital().execute(empresaId, out string xml, out short dias);
		// Company 2 and an unknown company 99 both give an empty self-closing root and zero days.
		Assert.Equal(("<CAES_Reportados xmlns=\"cfe.einvoice.example\" />", (short)0), (xml, dias));
	}

	[Fact]
	public void ExecuteUdp_ReturnsTheDaysBesideTheSameReport()
	{
		Assert.Equal(45, new vrf_caes_firmadigital().executeUdp(1, out string xml));
		Assert.Equal(Report, xml);
	}

	[Fact]
	public void ExecuteSubmit_ReturnsAtOnce_AndTheLinesFollowFromThePoolThread()
	{
		var error = new StringWriter();
		Console.SetError(error);
		// The out values come back empty and zero at once, while both trace lines are written
		// later on another thread.
		new vrf_caes_firmadigital().executeSubmit(1, out string xml, out short dias);
		new prcdebug_x().executeSubmit("Prog", "submitted");
		Assert.Equal(("", (short)0), (xml, dias));
		Assert.True(SpinWait.SpinUntil(() =>
		{
			lock (Console.Error) return error.ToString().Contains("Vrf_Caes_FirmaDigital: CAE_NUM_FIN_112 100\n") && error.ToString().Contains("Prog: submitted\n");
		}, 10000));
	}

	[Fact]
	public void ExecuteSubmit_WithNoDatabaseSet_LogsTheFailureAndTheProcessGoesOn()
	{
		var error = new StringWriter();
		Console.SetError(error);
		// This context never loads the data stores, so opening Default throws, and the test
		// expects that error on standard error while the process keeps running.
		new vrf_caes_firmadigital(new GeneXus.Application.GxContext()).executeSubmit(1, out _, out _);
		Assert.True(SpinWait.SpinUntil(() => { lock (Console.Error) return error.ToString().Contains("Design: System.InvalidOperationException: Data store Default has no connection"); }, 10000));
	}
}
