using System;
using ExcelDna.Integration;
using ExcelDna.Documentation;
using Microsoft.Office.Interop.Excel;

namespace ActuarialFunctions
{
    /// <summary>
    /// Holds the inputs that identify one survival table setup; hash() turns them into a single
    /// text key.
    /// </summary>
    class LXParams{
        double Sexe;
        string NomQx;
        int AgeMove;
        double Load;
        bool Projection;
        string ProjectionScale;
        int ProjectionBaseYear;
        int AnEval;
        int AgeEval;

        public LXParams(double Sexe, string NomQx, int AgeMove, double Load, bool Projection, string ProjectionScale, int ProjectionBaseYear, int AnEval, int AgeEval)
        {
            this.Sexe = Sexe;
            this.NomQx = NomQx;
            this.AgeMove = AgeMove;
            this.Load = Load;
            this.Projection = Projection;
            this.ProjectionBaseYear = ProjectionBaseYear;
            this.ProjectionScale = ProjectionScale;
            this.AnEval = AnEval;
            this.AgeEval = AgeEval;
        }

        public String hash()
        {
            // The fields are joined with "|" so that no two setups share a key. Sexe and Load are
            // formatted with the current culture, so the key text depends on regional settings.
            return Sexe.ToString() + "|" +
            NomQx + "|" +
            AgeMove.ToString() + "|" +
             Load.ToString() + "|" +
            Projection.ToString() + "|" +
            ProjectionScale + "|" +
            ProjectionBaseYear.ToString() + "|" +
            AnEval.ToString() + "|" +
            AgeEval.ToString();
        }
    }
}
