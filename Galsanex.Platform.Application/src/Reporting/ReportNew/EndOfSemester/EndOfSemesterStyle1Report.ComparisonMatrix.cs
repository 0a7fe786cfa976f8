/*
 * Fills in parts of an end-of-semester report while it prints: a comparison matrix of evaluation
 * answers per assessment period, the narrative and course-grade sections, and student title
 * labels. After printing, it adds blank pages for duplex output and sets the cover watermark. Each
 * BeforePrint handler reads the report's current data row and then either rebuilds a table from
 * scratch or shows and hides controls. Detail_BeforePrint stores the student title in
 * actual_student_title, and xrLabel17_BeforePrint reads it back. Labels are tagged with
 * UniqueDuplexerID, and EndOfSemesterStyle1Report_AfterPrint works on DuplexList and
 * WatermarkPageRange once the pages exist.
 */
namespace Galsanex.Platform.Application.Reporting.ReportNew.EndOfSemester
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Drawing.Printing;
	using System.Linq;
	using System.Web;
	using DevExpress.XtraReports.UI;
	using Galsanex.Platform.Application.Reporting;
	using Galsanex.Platform.Application.Reporting.ReportDatasources.EndOfSemester;

	public partial class EndOfSemesterStyle1Report : DevExpressReportWrapper
    {
		#region Comparison Matrix

		/// <summary>
		/// Rebuilds the comparison matrix for the current row of DetailComparisonMatrix. It adds a
		/// header row, then one row per top-level evaluation item, or a title row followed by one
		/// row per sub-item. Each answer cell shows the chosen scale item's abbreviation, or "N/A"
		/// on light gray.
		/// </summary>
		private void Detail6_BeforePrint(object sender, PrintEventArgs e)
		{
			var headerBand = sender as DetailBand;
			var table = headerBand.FindControl("tableComparisonMatrix", true) as XRTable;
			// The same table control is reused for every data row, so the rows from the previous
			// row must be cleared first or they would pile up.
			table.Rows.Clear();

			var data = DetailComparisonMatrix.GetCurrentRow();
			// A null current row hides the whole band, so no empty matrix prints.
			if (data == null)
			{
				headerBand.Visible = false;
				return;
			}
			else
			{
				headerBand.Visible = true;
			}

			// The checkmark bitmap is loaded only during a web request and only if the file
			// exists; outside a request HttpContext.Current is null and this step is skipped.
			System.Drawing.Bitmap myImage = null;
			HttpContext context = HttpContext.Current;
			if (context != null)
			{
				string checkmark_path = context.Server.MapPath("~/client-assets/images/reports/checkmark.png");
				if (System.IO.File.Exists(checkmark_path))
				{
					myImage = new Bitmap(checkmark_path);
				}
			}			

			table.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
			table.BorderWidth = 1;

			// Returning here leaves the band visible with an empty, already-cleared table.
			var item = data as ComparisonMatrixItem;
			if (item == null) return; //nothing to print
			var AssessmentPeriods = item.AssessmentPeriods;
			if (AssessmentPeriods == null || AssessmentPeriods.Count == 0) return; //nothing to print

			int title_width = 500;

			var tpadding = new DevExpress.XtraPrinting.PaddingInfo()
			{
				Left = 3,
				Top = 3,
				Bottom = 3,
				Right = 3
			};

			var subtitle_padding = new DevExpress.XtraPrinting.PaddingInfo()
			{
				Left = 3,
				Top = 3,
				Bottom = 3,
				Right = 3
			};

			// Sub-item titles get a left padding of 25, against 10 for top-level titles
			// (level_3_package), so they look nested under their parent's title row.
			var level_1_package = new DevExpress.XtraPrinting.PaddingInfo()
			{
				Left = 25,
				Top = 3,
				Right = 3,
				Bottom = 3
			};

			var level_3_package = new DevExpress.XtraPrinting.PaddingInfo()
			{
				Left = 10,
				Top = 3,
				Right = 3,
				Bottom = 3
			};

			Font f = table.Font;
			Font bold = new Font(f, FontStyle.Bold);

			//add headers
			XRTableRow header_row = new XRTableRow();
			
			XRTableCell titleCell = new XRTableCell()
			{
				Text = item.DisplayTitle,
				WidthF = title_width,
				TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft,
				Padding = subtitle_padding,
				Font = bold,
				Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom,
			};
			//set font size
			float FontSize = titleCell.Font.Size;
			// A non-empty MatrixTitleFontSize overrides the title cell's size, parsed with
			// float.Parse in the current culture; non-numeric text throws. For example, "14" gives
			// a 14pt bold title in the table font's family.
			if (!string.IsNullOrEmpty(Parameters["MatrixTitleFontSize"].Value as string))
				FontSize = float.Parse(Parameters["MatrixTitleFontSize"].Value as string);
			titleCell.Font = new Font(titleCell.Font.Name, FontSize, FontStyle.Bold);


			header_row.Cells.Add(titleCell);

			XRTableCell cell;

			// This empty cell is never added to a row. It only carries the font for the period
			// headers: its size comes from MatrixAbbreviationTitleFontSize and its family from the
			// title cell.
			cell = new XRTableCell()
			{
				
			};

			//set font size
			FontSize = cell.Font.Size;
			if (!string.IsNullOrEmpty(Parameters["MatrixAbbreviationTitleFontSize"].Value as string))
				FontSize = float.Parse(Parameters["MatrixAbbreviationTitleFontSize"].Value as string);
			cell.Font = new Font(titleCell.Font.Name, FontSize, FontStyle.Bold);

			foreach (var ap in AssessmentPeriods)
			{
				// In the initializer, cell.Font is read before the new cell is assigned to cell.
				// The first header therefore copies the carrier cell's font, and each later header
				// copies the previous header's font, so all of them share it.
				cell = new XRTableCell()
				{
					Text = ap.AssessmentPeriodTypeTitle,
					TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter,
					Padding = tpadding,
					Font = cell.Font,
				};
				header_row.Cells.Add(cell);
			}

			table.Rows.Add(header_row);

			// Evaluation items from every join are flattened, sorted by Order and grouped by
			// EvaluationMatrixItemID. Each group then holds one question's answers across periods.
			// GroupBy keeps first-appearance order, so groups follow each ID's lowest Order, and
			// the first member supplies the title and sub-items.
			var items = new List<EvaluationMatrixItem.Full>();
			foreach (var join in item.Items)
				items.AddRange(join.EvaluationMatrixItems);

			foreach (var item_group in items.OrderBy(x => x.Order).GroupBy(x => x.EvaluationMatrixItemID))
			{
				var question = item_group.First();

				// A question without sub-items gets a single row: its title, then one answer cell
				// per assessment period.
				if (question.SubItems == null || question.SubItems.Count == 0)
				{

					XRTableRow row = new XRTableRow();
					var cellCollection = row.Cells;
					cell = new XRTableCell()
					{
						Text = question.Title,
						WidthF = title_width,
						Padding = level_3_package,
						Font = bold
					};
					cellCollection.Add(cell);


					foreach (var ap in item.AssessmentPeriods)
					{
						cell = new XRTableCell()
						{
							TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter,
						};


						// The answer for a period is the first group member with that
						// AssessmentPeriodID; later duplicates are ignored. A period with no entry
						// prints "N/A" on gray.
						var answer = item_group
							.Where(x => x.AssessmentPeriodID == ap.AssessmentPeriodID)
							.FirstOrDefault();

						if (answer == null)
						{
							cell.Text = "N/A";
							cell.BackColor = System.Drawing.Color.LightGray;
						}
						else
						{
							// The chosen scale item is looked up among the answer's own ScaleItems
							// by AnswerEvaluationMatrixItemScaleID. When nothing matches, the cell
							// also shows "N/A".
							var scaleItem = answer.ScaleItems
								.Where(x => x.EvaluationMatrixScaleItemID == answer.AnswerEvaluationMatrixItemScaleID)
								.FirstOrDefault();

							if (scaleItem == null)
							{
								cell.Text = "N/A";
								cell.BackColor = System.Drawing.Color.LightGray;
							}
							else
							{
								cell.Text = scaleItem.Abbreviation;
							}
						}

						row.Cells.Add(cell);


					}

					table.Rows.Add(row);

				}
				else
				{
					// The parent row holds only the title cell, with no period cells and no fixed
					// width.
					XRTableRow row = new XRTableRow();
					var cellCollection = row.Cells;
					cell = new XRTableCell()
					{
						Text = question.Title,
						Padding = level_3_package,
						Font = bold
					};
					cellCollection.Add(cell);
					table.Rows.Add(row);


					// Sub-items are collected from every group member (one per period) and
					// regrouped by ID. Each sub-question row thus gathers its answers across
					// periods, using the same lookup as the top-level rows.
					List<EvaluationMatrixItem.Full> level_2_items = new List<EvaluationMatrixItem.Full>();
					foreach (var item_2 in item_group)
						if (item_2.SubItems != null)
							level_2_items.AddRange(item_2.SubItems);


					foreach (var iGroup in level_2_items.OrderBy(x => x.Order).GroupBy(x => x.EvaluationMatrixItemID))
					{
						var question_2 = iGroup.First();


						row = new XRTableRow();
						cellCollection = row.Cells;
						cell = new XRTableCell()
						{
							Text = question_2.Title,
							WidthF = title_width,
							Padding = level_1_package,
							Font = bold
						};
						cellCollection.Add(cell);

						foreach (var ap in item.AssessmentPeriods)
						{
							cell = new XRTableCell()
							{
								TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter,
							};


							var answer = iGroup
								.Where(x => x.AssessmentPeriodID == ap.AssessmentPeriodID)
								.FirstOrDefault();

							if (answer == null)
							{
								cell.Text = "N/A";
								cell.BackColor = System.Drawing.Color.LightGray;
							}
							else
							{
								var scaleItem = answer.ScaleItems
									.Where(x => x.EvaluationMatrixScaleItemID == answer.AnswerEvaluationMatrixItemScaleID)
									.FirstOrDefault();

								if (scaleItem == null)
								{
									cell.Text = "N/A";
									cell.BackColor = System.Drawing.Color.LightGray;
								}
								else
								{
									cell.Text = scaleItem.Abbreviation;
								}
							}

							row.Cells.Add(cell);


						}

						table.Rows.Add(row);
					}
				}
			}
			
			
			
		}

		#endregion

		#region Watermark

		/// <summary>
		/// Runs once the document exists. It sorts the watermark page indexes, pads sections for
		/// duplex, then either applies the cover watermark to the listed pages or disposes it.
		/// </summary>
		private void EndOfSemesterStyle1Report_AfterPrint(object sender, EventArgs e)
		{
			if ((Parameters["ShowFirstPageWatermark"].Value as bool?).GetValueOrDefault()) WatermarkPageRange.Sort();


			if ((Parameters["DuplexPrint"].Value as bool?).GetValueOrDefault())
			{
				// The loop walks backwards from the second-to-last section, so inserting a page
				// never shifts the EndIndex of sections still to be handled; the last section is
				// never padded. Example: a 3-page section ending at index 6 gets a blank page at
				// 7, and every watermark index of 7 or more moves up by one.
				for (int i = (DuplexList.Count - 2); i >= 0; i--)
				{
					if (DuplexList[i].PageCount % 2 != 0)
					{
						// A throwaway report holding one empty label renders a single blank page,
						// which is taken as the filler page.
						XtraReport report = new XtraReport();
						report.Bands.Add(new DetailBand());
						report.Bands[BandKind.Detail].Controls.Add(new XRLabel());
						report.CreateDocument();
						Pages.Insert(DuplexList[i].EndIndex + 1, report.Pages.FirstOrDefault());
						if ((Parameters["ShowFirstPageWatermark"].Value as bool?).GetValueOrDefault())
						{
							for (int z = 0; z < WatermarkPageRange.Count; z++)
							{
								if (WatermarkPageRange[z] >= DuplexList[i].EndIndex + 1)
									WatermarkPageRange[z] += 1;
							}
						}

					}
				}
			}


			var dwr = sender as DevExpressReportWrapper;
			if ((Parameters["ShowFirstPageWatermark"].Value as bool?).GetValueOrDefault())
			{
				Bitmap bit = null;
				HttpContext context = HttpContext.Current;
				string path = context.Server.MapPath("~/client-assets/images/reports/assessment_report_cover_watermark.png");
				string pathOld = context.Server.MapPath("~/client-assets/images/reports/assessment_report_cover_watermark.jpg");
				// The PNG is preferred over the JPG. If neither exists, no image is set, but the
				// page range below is still assigned.
				if (System.IO.File.Exists(path) || System.IO.File.Exists(pathOld))
				{
					string newPath = "";
					if (System.IO.File.Exists(path))
						newPath = path;
					else
						newPath = pathOld;

					bit = new System.Drawing.Bitmap(newPath);
					var watermark = new DevExpress.XtraPrinting.Drawing.Watermark();
					watermark.Image = Image.FromFile(newPath);
					watermark.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
					watermark.ImageTiling = false;
					watermark.ImageViewMode = DevExpress.XtraPrinting.Drawing.ImageViewMode.Stretch;
					watermark.ImageTransparency = 0;
					watermark.ShowBehind = true;

					base.PrintingSystem.Watermark.CopyFrom(watermark);

				}

				// The page range becomes a comma-separated list; indexes [0, 4] give "0,4".
				dwr.PrintingSystem.Watermark.PageRange = String.Join(",", WatermarkPageRange.Select(n => n.ToString()).ToArray());
			}
			else
				dwr.PrintingSystem.Watermark.Dispose();
		}

		#endregion

		private void footerStudent_BeforePrint(object sender, PrintEventArgs e)
		{
		}

		/// <summary>
		/// Saves the student title for xrLabel17_BeforePrint, but only when the current row is a
		/// ByTermAndProgramQuery; otherwise the previous value stays.
		/// </summary>
		private void Detail_BeforePrint(object sender, PrintEventArgs e)
		{
			var footer = sender as DetailBand;
			var data = footer.Report.GetCurrentRow() as ByTermAndProgramQuery;
			if (data != null)
				actual_student_title = data.StudentDisplayTitle;
		}


		/// <summary>
		/// Shows or hides the narrative headers, wraps the course description and narratives in
		/// HTML font markup, and rebuilds the course grades table for the current
		/// EndOfSemesterItem.
		/// </summary>
		private void Detail1_BeforePrint(object sender, PrintEventArgs e)
		{
			var headerBand = sender as DetailBand;

			// Convert.ToString turns a null parameter into an empty string, so a missing header
			// counts as no header.
			bool hasNarrativeHeader = !string.IsNullOrEmpty(Convert.ToString(Parameters["NarrativeHeader"].Value));
            bool hasCanvasNarrativeHeader = !string.IsNullOrEmpty(Convert.ToString(Parameters["CanvasNarrativeHeader"].Value));

            var item = headerBand.Report.GetCurrentRow() as EndOfSemesterItem;

			//narrative
			if (Convert.ToBoolean(Parameters["ShowNarrative"].Value))
			{
				pnlNarrative.Visible = true;

				if (hasNarrativeHeader)
				{
					var txtNarrativeHeader = headerBand.FindControl("txtNarrativeHeader", true) as XRLabel;
					if (!string.IsNullOrEmpty(item.NarrativeText))
						txtNarrativeHeader.Visible = true;
					else
						txtNarrativeHeader.Visible = false;
				}

			}

			//canvas narrative
            if (Convert.ToBoolean(Parameters["ShowCanvasNarrative"].Value))
			{
				// Either narrative flag makes pnlNarrative visible; this handler never hides it.
				pnlNarrative.Visible = true;

				if (hasCanvasNarrativeHeader)
				{
					var txtNarrativeHeader = headerBand.FindControl("txtCanvasNarrativeHeader", true) as XRLabel;
					if (!string.IsNullOrEmpty(item.CanvasNarrativeText))
						txtNarrativeHeader.Visible = true;
					else
						txtNarrativeHeader.Visible = false;
				}

			}
			else
			{
				// When the canvas narrative is off, its header label is hidden whatever its text.
				// The plain narrative header has no such branch.
				var txtNarrativeHeader = headerBand.FindControl("txtCanvasNarrativeHeader", true) as XRLabel;
				txtNarrativeHeader.Visible = false;
			}

			// If ItalicizeCourseDescription is not a bool, for example null, it defaults to true.
			// The font wrapper then goes outside the em tag: "Algebra" becomes <font size="2"
			// face="arial"><em>Algebra</em></font>.
			if (Parameters["ItalicizeCourseDescription"].Value as bool? ?? true)
				item.CourseDescription = $"<em>{item.CourseDescription}</em>";

			item.CourseDescription = $"<font size=\"2\" face=\"arial\">{item.CourseDescription}</font>";


			var txtCourseDescriptionHeaderContent = Parameters["CourseDescriptionHeader"].Value as string;
			if (string.IsNullOrEmpty(txtCourseDescriptionHeaderContent))
			    txtCourseDescriptionHeader.Visible = false;
			else
			    txtCourseDescriptionHeader.Visible = true;
            
			item.NarrativeText = $"<font size=\"2\" face=\"arial\">{item.NarrativeText}</font>";
			item.CanvasNarrativeText = $"<font size=\"2\" face=\"arial\">{item.CanvasNarrativeText}</font>";

            // Like the matrix, this table is cleared for every row before it is filled.
            var tableCourseGrades = headerBand.FindControl("tableCourseGrades", true) as XRTable;
            tableCourseGrades.Rows.Clear();

            tableCourseGrades.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
			tableCourseGrades.BorderWidth = 1;


            if (Convert.ToBoolean(Parameters["ShowCourseAssessmentsTable"].Value) && item.CourseAssessmentsTable != null)
			{
				var data = item.CourseAssessmentsTable;
				var header = data.Header;
				var items = data.Items;

				var displayCourseTitlesForMasterCourses = Convert.ToBoolean(Parameters["DisplayCourseTitlesForMasterCourses"].Value);
				var displayWeightsInHeader = Convert.ToBoolean(Parameters["DisplayWeightsInHeader"].Value);
				var hideExludeFromWeightingAssessmentPeriods = Convert.ToBoolean(Parameters["HideExcludeFromWeightingAssessmentPeriods"].Value);
				
				var f = tableCourseGrades.Font;
				var boldFont = new Font(f, FontStyle.Bold);

				var headerRow = new XRTableRow();
				foreach(var headerItem in header)
				{
					// A period is skipped only when the hide flag is set and the period is
					// excluded from weighting. The values row uses the same test, so header and
					// value cells stay aligned when both lists are in the same order.
					if(!hideExludeFromWeightingAssessmentPeriods || !headerItem.ExcludeFromWeighting)
					{
						var cellCollection = headerRow.Cells;
						// With both flags on, a header reads like "Title\r\nCourse\r\nWeight" on
						// three lines; CanGrow and Multiline let the cell grow to fit them.
						cellCollection.Add(new XRTableCell()
						{
							Text = headerItem.DisplayTitle
							+ $"{(displayCourseTitlesForMasterCourses ? "\r\n" + headerItem.CourseTitle : "")}{(displayWeightsInHeader ? "\r\n" + headerItem.WeightDisplay : "")}"																	   
							,
							TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter,
							Padding = new DevExpress.XtraPrinting.PaddingInfo()
							{
								Left = 3,
								Top = 3,
								Bottom = 3,
								Right = 3
							},
							Font = boldFont,
							CanGrow = true,
							Multiline = true

						});

					}
				}
				tableCourseGrades.Rows.Add(headerRow);

				var contentRow = new XRTableRow();
				foreach(var assessmentPeriod in items)
				{

					if(!hideExludeFromWeightingAssessmentPeriods || !assessmentPeriod.ExcludeFromWeighting)
					{
						var percentage = assessmentPeriod.PercentageEnteredFormatted;
						var letterGrade = assessmentPeriod.AssessmentTitle;
						// DisplayValuesAs decides between the formatted percentage and the letter
						// grade (AssessmentTitle); an unrecognized value leaves the cell empty.
						// Example: with "As Entered then Percentages for Averages", an average
						// period shows its percentage, while a non-average letter-entry period
						// shows its letter grade.
						var displayValuesAs = Parameters["DisplayValuesAs"].Value as string;

						var value = "";

						if (displayValuesAs == "Use Course Assessment Entry Type")
							value = assessmentPeriod.AssessmentEntryType == "Percentage"
								? percentage
								: letterGrade;
						else if (displayValuesAs == "Percentage")
						{
							value = percentage;
						}
						else if (displayValuesAs == "Letter Grade")
						{
							value = letterGrade;
						}
						else if (displayValuesAs == "As Entered then Percentages for Averages")
						{
							if (assessmentPeriod.IsAverage)
								value = percentage;
							else
								value = assessmentPeriod.AssessmentEntryType == "Percentage"
									? percentage
									: letterGrade;
						}
						else if (displayValuesAs == "As Entered then Letter Grades for Averages")
						{
							if (assessmentPeriod.IsAverage)
								value = letterGrade;
							else
								value = assessmentPeriod.AssessmentEntryType == "Percentage"
									? percentage
									: letterGrade;
						}


						var cellCollection2 = contentRow.Cells;
						cellCollection2.Add(new XRTableCell()
						{
							Text = value,
							TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter,
							Padding = new DevExpress.XtraPrinting.PaddingInfo()
							{
								Left = 3,
								Top = 3,
								Bottom = 3,
								Right = 3
							},
							Font = boldFont,
							CanGrow = true,
							Multiline = true
						});

					}
				}
				tableCourseGrades.Rows.Add(contentRow);

				this.tableCourseGrades.Visible = true;
			}
			else
			{
				this.tableCourseGrades.Visible = false;
			}
		}

		/// <summary>
		/// Prints the title saved by Detail_BeforePrint and tags the label with the row's
		/// UniqueDuplexerID when the row is a ByTermAndProgramQuery.
		/// </summary>
		private void xrLabel17_BeforePrint(object sender, PrintEventArgs e)
		{
			var header = sender as XRLabel;
			header.Text = actual_student_title;

			var dataX = header.Report.GetCurrentRow() as ByTermAndProgramQuery;
			if (dataX != null)
				header.Tag = dataX.UniqueDuplexerID;


		}

		private void txtAttendanceBottom_PrintOnPage(object sender, PrintOnPageEventArgs e)
		{
		}

		private void xrPageInfo1_PrintOnPage(object sender, PrintOnPageEventArgs e)
		{
		}

		private void xrLabel17_PrintOnPage(object sender, PrintOnPageEventArgs e)
		{
		}

		/// <summary>
		/// Tags this label with UniqueDuplexerID in the same way, for use when it is placed on a
		/// page.
		/// </summary>
		private void xrLabel25_BeforePrint(object sender, PrintEventArgs e)
		{
			var page = sender as XRLabel;

			var dataX = page.Report.GetCurrentRow() as ByTermAndProgramQuery;
			if (dataX != null)
				page.Tag = dataX.UniqueDuplexerID;
		}

		/// <summary>
		/// Only when DuplexPrint is true does this pass the label and its page index to
		/// DuplexPrintOnPageStep.
		/// </summary>
		private void xrLabel25_PrintOnPage(object sender, PrintOnPageEventArgs e)
		{

			if ((Parameters["DuplexPrint"].Value as bool?).GetValueOrDefault())
			{
				DuplexPrintOnPageStep(sender as XRLabel, e.PageIndex);
			}


		}
	}
}
