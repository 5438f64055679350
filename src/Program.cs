using System;
using GeneXus.Programs;

// The start: checks one company and prints its report on one line and its certificate's days on the next.
if ( args.Length != 1 || ! long.TryParse( args[0], out long EmpresaId) )
{
	Console.Error.WriteLine("usage: dotnet run --project src -- <EmpresaId>");
	return 1;
}
new vrf_caes_firmadigital().execute( EmpresaId, out string CAES_ReportadosStr, out short diferencia);
Console.WriteLine(CAES_ReportadosStr);
Console.WriteLine(diferencia);
return 0;
