// Does Excel's part: calls Rentes.RenteJS with the command line's arguments, in its order, as
// Excel-DNA passes them. A range is comma-separated numbers or a file with one number a line;
// "-", or an argument left off at the end, is left out (ExcelMissing).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using ActuarialFunctions;
using ExcelDna.Integration;

var fonction = typeof(Rentes).GetMethod(nameof(Rentes.RenteJS));
var parametres = fonction.GetParameters();
var valeurs = new object[parametres.Length];
for (int i = 0; i < parametres.Length; i++)
{
    string arg = i < args.Length ? args[i] : "-";
    if (parametres[i].ParameterType == typeof(object[]))
    {
        valeurs[i] = arg == "-" ? new object[] { ExcelMissing.Value }
            : (File.Exists(arg) ? File.ReadAllLines(arg).Where(l => l.Trim().Length > 0) : arg.Split(','))
                .Select(s => (object)double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
    }
    else if (arg == "-")
    {
        valeurs[i] = ExcelMissing.Value;
    }
    else
    {
        valeurs[i] = bool.TryParse(arg, out bool b) ? b : double.Parse(arg, CultureInfo.InvariantCulture);
    }
}
Console.WriteLine(((double)fonction.Invoke(null, valeurs)).ToString(CultureInfo.InvariantCulture));
