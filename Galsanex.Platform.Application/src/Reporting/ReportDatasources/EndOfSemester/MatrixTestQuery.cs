/*
 * Builds a preview of one evaluation matrix filled with sample answers. Run loads the matrix and
 * creates a single in-memory join under a fresh parent ID. It then loads matrix, item and scale
 * data and passes them to QueryStudentMatrix with an empty answer list. Afterwards it writes a
 * scale key and random lorem text or random scale choices into the results. The class is both the
 * datasource and its own single output row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.EndOfSemester
{
  using Base = GalsanexReportDatasourceBase<MatrixTestQuery.Parameters, MatrixTestQuery>;

  public class MatrixTestQuery : Base
  {
    public class Parameters
    {
      public Guid EvaluationMatrixID { get; set; }
    }

    /// <summary>
    /// Output row fields, filled only on the instance that Run returns.
    /// </summary>
    public string Title { get; set; }
    public List<EvaluationMatrixJoin.Full> Matrices { get; set; }

    /// <summary>
    /// Source text for RandomText; cut prefixes of it serve as fake narrative answers.
    /// </summary>
    private const string _loren = "Lorem ipsum dolor sit amet, consectetur adipiscing elit, sed do eiusmod tempor incididunt ut labore et dolore magna aliqua. Ut enim ad minim veniam, quis nostrud exercitation ullamco laboris nisi ut aliquip ex ea commodo consequat. Duis aute irure dolor in reprehenderit in voluptate velit esse cillum dolore eu fugiat nulla pariatur. Excepteur sint occaecat cupidatat non proident, sunt in culpa qui officia deserunt mollit anim id est laborum.";

    /// <summary>
    /// Only rejects an empty Guid; whether the matrix exists is checked in Run.
    /// </summary>
    public override ValidationResultCollection ValidateParameters(Parameters Parameters)
    {
      var validationResults = ValidationResultCollection.Success;
      if (Parameters.EvaluationMatrixID == Guid.Empty)
        validationResults.AddResult("EvaluationMatrixID", "EvaluationMatrixID is required, but was empty.");
      return validationResults;
    }

    public override List<MatrixTestQuery> Run(Parameters Parameters)
    {
      var matrix = EvaluationMatrix.App.Get(Parameters.EvaluationMatrixID);
      // An unknown ID yields null, not an empty list.
      if (matrix == null)
        return null;

      using (var context = (new EvaluationMatrix()).NewDataContext)
      {
        // The join exists only in memory; the same parentID is passed to QueryStudentMatrix
        // alongside it.
        var parentID = Guid.NewGuid();

        var emjs = new List<tw_EvaluationMatrixJoin> {
          new tw_EvaluationMatrixJoin
          {
            ParentID = parentID,
            EvaluationMatrixID = matrix.EvaluationMatrixID,
            Active = true
          }
        };
        // Every matrix and every matrix item row is loaded, not only those of this matrix.
        var emls = context.tw_EvaluationMatrixes.ToList();
        var emis = context.tw_EvaluationMatrixItems.ToList();
        // Without a scale on the matrix, both scale lists stay empty, so the key text is empty and
        // no scale answers are picked.
        var emsis = matrix.EvaluationMatrixScaleID == null 
          ? new List<EvaluationMatrixScaleItem>()
          : context.tw_EvaluationMatrixScaleItems
            .Where(x => x.EvaluationMatrixScaleID == matrix.EvaluationMatrixScaleID)
            .Select(x => new EvaluationMatrixScaleItem(x)).ToList();
        var emss = matrix.EvaluationMatrixScaleID == null
          ? new List<EvaluationMatrixScale>()
          : context.tw_EvaluationMatrixScales
            .Where(x => x.EvaluationMatrixScaleID == matrix.EvaluationMatrixScaleID)
            .Select(x => new EvaluationMatrixScale(x)).ToList();
        // An empty answer list and Guid.Empty registration mean no stored answers feed into the
        // result.
        var emijras = new List<tw_EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod>();

        var matrices = StudentAssessment.App.QueryStudentMatrix(emjs, emls, parentID, Guid.Empty, emss, emsis, emis, emijras);
        if (matrices != null)
        {
          var sb = new StringBuilder();
          // One line per scale item in Order, e.g. Abbreviation "M", empty Description, Title
          // "Meets" gives "M: Meets".
          foreach (var scaleItem in emsis.OrderBy(x => x.Order))
          {
            sb.AppendFormat("{0}: {1}", scaleItem.Abbreviation, 
              String.IsNullOrEmpty(scaleItem.Description)
                ? scaleItem.Title
                : scaleItem.Description);
            sb.AppendLine();
          }
          var scaleDescription = sb.ToString();

          // Millisecond (0-999) plus second (0-59) allows at most 1059 seeds, so answers vary
          // between runs but can't be reproduced.
          var rando = new Random(DateTime.Now.Millisecond + DateTime.Now.Second);

          foreach (var eml in matrices)
          {
            // Matrices flagged HideKeyOnReport keep their ScaleDescription unset.
            if(!eml.HideKeyOnReport)
              eml.ScaleDescription = scaleDescription;
            foreach (var item in eml.EvaluationMatrixItems)
            {
              if (item.UseDescription || item.UseNarrative)
                item.AnswerDescription = RandomText(rando);
              if (item.UseScale && emsis.Count > 0)
                item.AnswerEvaluationMatrixItemScaleID = emsis.Skip(rando.Next(0, emsis.Count)).FirstOrDefault().EvaluationMatrixScaleItemID;

              // Sub-items get the same filling, but only one level deep.
              if (item.SubItems != null && item.SubItems.Count > 0)
              {
                foreach (var subItem in item.SubItems)
                {
                  if (subItem.UseDescription || subItem.UseNarrative)
                    subItem.AnswerDescription = RandomText(rando);
                  if (subItem.UseScale && emsis.Count > 0)
                    subItem.AnswerEvaluationMatrixItemScaleID = emsis.Skip(rando.Next(0, emsis.Count)).FirstOrDefault().EvaluationMatrixScaleItemID;
                }
              }
            }
          }
        }

        // A found matrix always yields exactly one row; if QueryStudentMatrix returned null,
        // Matrices is null and nothing was filled.
        var dlist = new List<MatrixTestQuery>
        {
          new MatrixTestQuery
          {
            Title = matrix.Title,
            Matrices = matrices
          }
        };
        return dlist;
      }
    }

    /// <summary>
    /// Draws a length from 5 up to, but not including, the index of the sample text's last space,
    /// then trims back to the last space so no word is cut. A draw of 13 gives "Lorem ipsum d",
    /// trimmed to "Lorem ipsum". A draw of 5 gives "Lorem", which has no space and is returned
    /// whole.
    /// </summary>
    static string RandomText(Random randybobandy)
    {
      int x = _loren.LastIndexOf(' ');
      var str = _loren.Substring(0, randybobandy.Next(5, x));
      int y = str.LastIndexOf(' ');
      return y < 0 ? str : str.Substring(0, y);
    }
  }
}
