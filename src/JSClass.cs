/*
 * Projects one life annuity, with an optional reversion to a second life, payment by payment and
 * keeps each discounted amount. The constructor stores the inputs and fixes each life's survival
 * at the end of deferral and the first indexed payment. It then runs computeAllPrest, which calls
 * computePrest for payments 1 to total_payments in order. Each call advances the shared ages and
 * appends to indexes, so calls made out of order would read the wrong index. getSum totals the
 * stored amounts; rate and indexation arrays follow Utility.VT's layout of rate and duration
 * pairs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ExcelDna.Integration;
using ExcelDna.Documentation;
using Microsoft.Office.Interop.Excel;

namespace ActuarialFunctions
{
    class JSClass
    {
        double age1;
        double[] lx1;
        double[] interet;
        double age2;
        double[] lx2;
        double reversion;
        double garantie;
        double differe;
        double annpaye;
        double[] indexation;
        double first_age_index;
        double freq;
        bool due;
        bool qxpre;
        bool certain_reduced;
        double pcmar;

        //calculs internes
        double freq_inc;
        double inc;
        double lx1_base;
        double lx2_base;
        double tmp;
        double fia;
        double age1_tmp;
        double age2_tmp;
        int total_payments;

        int nbPaimentsAvantIndexation;

        List<double> prests;
        List<double> indexes;

        public JSClass(double age1, double[] lx1, double[] interet, double age2, double[] lx2, double reversion, double garantie,
            double differe, double annpaye, double[] indexation, double first_age_index, double freq, bool due, bool qxpre, bool certain_reduced, double pcmar, int total_payments)
        {
            prests = new List<double>();
            indexes = new List<double>();

            this.age1 = age1;
            this.lx1 = lx1;
            this.interet = interet;
            this.age2 = age2;
            this.lx2 = lx2;
            this.reversion = reversion;
            this.garantie = garantie;
            this.differe = differe;
            this.annpaye = annpaye;
            this.indexation = indexation;
            this.first_age_index = first_age_index;
            this.freq = freq;
            this.due = due;
            this.qxpre = qxpre;
            this.certain_reduced = certain_reduced;
            this.pcmar = pcmar;

            freq_inc = 1 / freq;
            inc = due ? 0 : -freq_inc;

            // Survival of each life at the end of deferral. Every later survival is divided by
            // these values, so a zero base makes that life's probability 0.
            lx1_base = Utility.interpolateLx(lx1, age1 + differe);
            lx2_base = Utility.interpolateLx(lx2, age2 + differe);
            tmp = 0;

            // -1 means no first indexing age was given, so indexing starts one year after deferral
            // ends. A given age is raised to at least age1 and then to the end of deferral.
            if (first_age_index == -1)
            {
                tmp = age1 + differe + 1;
            }
            else
            {
                tmp = Math.Max(age1, first_age_index);
            }

            if (tmp < age1 + differe)
            {
                tmp = age1 + differe;
            }

            // d counts payment periods from the end of deferral to the first indexing age: freq 12
            // and one year give 12, so payment 13 is the first indexed. A value just under a whole
            // number, such as 11.9999999, is snapped up so that rounding error does not lose a
            // payment.
            double d = freq * (tmp - age1 - differe);

            double round = Math.Round(d);
            if (round - d < 0.0000001)
            {
                d = round;
            }

            nbPaimentsAvantIndexation = 1 + (int)(d); //trouver le nombre de mensualité à ne pas indexer, premier mois indexé (1, 13, 25, ...)
            fia = Math.Ceiling(d) / freq + age1 + differe;

            this.total_payments = total_payments;

            age1_tmp = age1 + differe;
            age2_tmp = age2 + differe;

            // All payments are computed here, so the object is complete once constructed; calling
            // computeAllPrest again would append a second series and keep advancing the ages.
            computeAllPrest();
        }

        public void computeAllPrest()
        {
            // Slot 0 seeds a zero amount and a running index of 1, so payment n can read indexes[n
            // - 1].
            prests.Add(0);
            indexes.Add(1);
            for (int i = 1; i <= total_payments; i++)
            {
                prests.Add(computePrest(i));
            }
        }

        public double getSum()
        {
            return prests.Sum();
        }

        public double computePrest(int numPaiment)
        {

            // When both bases are zero, every payment is 0 and neither the ages nor the indexes
            // change.
            if (lx1_base == 0 && lx2_base == 0) // cas un certain avec lx1 = 0
            {
                return 0;
            }

            double prest = 0;

            // For an annuity due, payment 1 falls at the end of deferral and each later payment
            // 1/freq after it; otherwise every payment, the first included, falls one period
            // later.
            if (((numPaiment != 1 && due) || (!due)))
            {
                age1_tmp += freq_inc;
                age2_tmp += freq_inc;
            }

            double lx1_tmp = Utility.interpolateLx(lx1, age1_tmp);
            double lx2_tmp = Utility.interpolateLx(lx2, age2_tmp);

            // Discounting is measured from age1, so the deferral period is discounted too.
            double VT = Utility.VT(interet, age1_tmp - age1);
            double depart; //fonction de survie / fonction de survie à l'âge du conjoint (si null -> 100% rente)
            if (lx1_base == 0)
            {
                depart = 0;
            }
            else
            {
                depart = lx1_tmp / lx1_base;
            }


            double depart2;
            if (lx2_base == 0)
            {
                depart2 = 0;
            }
            else
            {
                depart2 = lx2_tmp / lx2_base;
            }
            double reverted = depart2 * reversion * (1 - depart); //1 - fonction de survie = proba que le rentier soit décédé
                                                                  //x reversion -> % de la rente revenant au conjoint
            /* Test pour l'indexation, si c'est le premier mensualité on sait que qu'il n'y a pas indexation sur a mensualités
             * donc on initialise chaque premier paiement indexé à 1 et ensuite on calcule plus */
            tmp = 1;

            // The index steps on the first indexed payment and every freq payments after it, e.g.
            // freq 12 and first indexed payment 13 give 13, 25, 37. The step is the indexation
            // growth over the year ending at this payment, taken from a ratio of two VT values.
            if (((numPaiment >= nbPaimentsAvantIndexation) || (nbPaimentsAvantIndexation == 1)))
            {
                if (((numPaiment - nbPaimentsAvantIndexation) / freq == (int)((numPaiment - nbPaimentsAvantIndexation) / freq)))
                {
                    tmp = Utility.VT(indexation, age1_tmp - 1 - age1) / Utility.VT(indexation, age1_tmp - age1);
                }
            }

            // The cumulative index is the previous payment's index times this step. It needs
            // indexes to hold exactly numPaiment entries at this point.
            indexes.Add(indexes[numPaiment - 1] * tmp);

            double indice = indexes[numPaiment];
            double pourcentage = 0;

            // Payments stop after annpaye years: with freq 12 and annpaye 10, payment 120 is paid
            // and payment 121 onward is 0.
            if ((numPaiment / freq) > annpaye)
            {
                prest = 0;
            }
            else
            {
                // Years elapsed before this payment, with payment 1 using 1/freq instead of 0.
                // With freq 12 and garantie 5, payments 1 to 61 fall in the guarantee.
                double x = ((numPaiment - 1) / freq);
                if (numPaiment == 1)
                {
                    x = numPaiment / freq;
                }
                if (x <= garantie)
                {
                    pourcentage = 1d;
                    // Within the guarantee the amount is 100%; with certain_reduced it is the main
                    // life's survival plus the reversion share of its death probability.
                    if (certain_reduced)
                    {
                        pourcentage = depart + (1 - depart) * reversion;
                    }
                }
                else
                {
                    // After the guarantee, the amount is the main life's survival plus the
                    // survivor benefit weighted by pcmar.
                    pourcentage = depart + reverted * pcmar;
                }
                prest = pourcentage * VT * indice;
            }
            return prest;
        }
    }
}
