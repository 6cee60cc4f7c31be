/*
 * Builds printable laboratory test reports for delivery challans and renders them as nested
 * HtmlTable controls appended to divCustom. Page_Load copies the query-string filters into fields
 * on every request. The internal-report radio then runs InternalReport, either on first load or
 * when its checked state changes; the custom-report radio runs CustomReport when its state
 * changes. Each of these queries the matching challan ids and hands each id to BindReport or
 * BindSampleCustomReport. Those walk the challan's items, each item's tests and each test's
 * parameters, calling getQuantity, getTestMethod, getTesterName or getTestRemark along the way.
 * Every database step goes through the one shared dbobj, and outer loops read rows into DataSets
 * before the inner helpers reuse it.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

/// <summary>
/// Code-behind page whose private fields hold the report filters taken from the query string. The
/// protected fields are the controls declared in the page markup, and divCustom receives every
/// generated report table.
/// </summary>
public class MasterForms_MassReport : System.Web.UI.Page
{
    /// <summary>
    /// Its checked state decides whether the first, non-postback load builds the internal report
    /// straight away.
    /// </summary>
    protected RadioButton rdbtninternalReport;

    protected RadioButton rdbtnCustomReport;

    /// <summary>
    /// Hidden on first load and whenever a report query returns rows; shown only when the query's
    /// first table comes back with zero rows.
    /// </summary>
    protected Label lblMsg;

    /// <summary>
    /// Every report table is appended here in the order it is built; the methods only add children
    /// and never remove any.
    /// </summary>
    protected HtmlGenericControl divCustom;

    protected Button btnPrint;

    /// <summary>
    /// One database helper per page instance, shared by every method. Each command is preceded by
    /// Open and, for stored procedures, by CreateParameters, so a helper called in the middle of a
    /// loop replaces whatever parameter list the caller had set up.
    /// </summary>
    private AccessDB dbobj = new AccessDB();

    /// <summary>
    /// Sample filter: InternalReport matches ItemNm exactly, CustomReport matches it as a
    /// substring.
    /// </summary>
    private string sampleno = "";
   
    /// <summary>
    /// Status filter; an empty value or the text All adds no Status condition to the query.
    /// </summary>
    private string status = "";

    /// <summary>
    /// Lower date bound, kept as raw text and converted by the database server when the query runs.
    /// </summary>
    private string fromdate = "";

    /// <summary>
    /// Upper date bound, kept as raw text and parsed with Convert.ToDateTime before it is added to
    /// the query.
    /// </summary>
    private string todate = "";

    /// <summary>
    /// Customer-name substring filter; only CustomReport applies it.
    /// </summary>
    private string strCustnm = "";
    
    /// <summary>
    /// Customer id filter; 0 means no customer condition is added.
    /// </summary>
    int custid;
	/// <summary>
	/// Runs on every request, postbacks included, and before the radio CheckedChanged handlers, so
	/// the filter fields set here are already filled when those handlers build a report.
	/// </summary>
	protected void Page_Load(object sender, EventArgs e)
	{
		// An empty value or the literal text null is treated as no customer and gives 0.
		// Non-numeric text makes Convert.ToInt32 throw a FormatException, which ends the request
		// before any report is built.
		if (Convert.ToString(Request.QueryString["CustID"]) != "" && Convert.ToString(Request.QueryString["CustID"]) != "null")
		{
			custid = Convert.ToInt32(Request.QueryString["CustID"]);
		}
		else
		{
			custid = 0;
		}
        // Same empty-or-null rule as CustID, but the name is kept as text and falls back to an
        // empty string.
        if (Convert.ToString(Request.QueryString["CustNm"]) != "" && Convert.ToString(Request.QueryString["CustNm"]) != "null")
        {
            strCustnm = Convert.ToString(Request.QueryString["CustNm"]);
        }
        else
        {
            strCustnm = "";
        }
        // The sample filter falls back to an empty string, which the report queries read as no
        // sample condition.
        if (Convert.ToString(Request.QueryString["SampleNo"]) != "" && Convert.ToString(Request.QueryString["SampleNo"]) != "null")
        {
            sampleno = Convert.ToString(Request.QueryString["SampleNo"]);
        }
        else
        {
            sampleno = "";
        }
        // The status filter falls back to an empty string, which the report queries read as no
        // status condition.
        if (Convert.ToString(Request.QueryString["Status"]) != "" && Convert.ToString(Request.QueryString["Status"]) != "null")
        {
            status = Convert.ToString(Request.QueryString["Status"]);
        }
        else
        {
            status = "";
        }
        // The date fields have no else branch, so an empty value or the text null leaves them at
        // their initial empty string.
        if (Convert.ToString(Request.QueryString["FromDate"]) != "" && Convert.ToString(Request.QueryString["FromDate"]) != "null")
        {
            fromdate = Convert.ToString(Request.QueryString["FromDate"]);
        }
        if (Convert.ToString(Request.QueryString["ToDate"]) != "" && Convert.ToString(Request.QueryString["ToDate"]) != "null")
        {
            todate = Convert.ToString(Request.QueryString["ToDate"]);
        }
		// Only the first load builds a report here; on a postback, the radio handlers build it
		// instead. Tables added to divCustom at run time are not recreated on later requests, so
		// each response shows only what that request built.
		if (!Page.IsPostBack)
		{
			// The message stays hidden until a report query reports no matching challans.
			lblMsg.Visible = false;
			if (rdbtninternalReport.Checked)
			{
				InternalReport();
			}
		}
	}

	/// <summary>
	/// Doubles every single quote so the value cannot close the quoted SQL literal it is placed in,
	/// and turns null into an empty string. For example, the input a'b becomes a''b, giving
	/// Status='a''b' in the query.
	/// </summary>
	private static string SqlText(string value)
	{
		return value == null ? "" : value.Replace("'", "''");
	}

	/// <summary>
	/// Builds the challan query from the filter fields, sends it as plain text, and calls
	/// BindReport once for each challan id it returns. When rows come back, lblMsg is hidden; when
	/// the first table is empty, lblMsg is shown instead.
	/// </summary>
	public void InternalReport()
	{
		DataView innerView = new DataView();
		// The join with tbChallanItem can return one row per item, so distinct reduces the result
		// to one row per challan. Style 106 with spaces replaced by hyphens yields a dd-mon-yyyy
		// date. The where 1=1 lets every optional filter below start with " and".
		string q1 = "select distinct(tbch.ChallanID),Cust_Challanno,REPLACE(CONVERT(VARCHAR(11), ChallanDate, 106), ' ', '-')as  fChallanDate from " + "tbChallanMaster tbch inner join tbChallanItem tbi on tbi.challanid=tbch.challanid where 1=1";
		// The three date branches cover both bounds, only the lower bound and only the upper
		// bound; with neither bound set, no date condition is added.
		if (fromdate != "" && todate != "")
		{
			DateTime dtadd;
			// The upper bound is parsed with the current culture, so text that culture cannot read
			// as a date throws here. Adding one day and comparing with <= keeps every time on the
			// ToDate day: a ToDate of day D becomes midnight at the start of D+1.
			dtadd = Convert.ToDateTime(todate);
			dtadd = dtadd.AddDays(1);
			// fromdate goes in as quoted text and the server converts it, so it compares from
			// midnight of that day. dtadd is joined through DateTime's default ToString, so the
			// server must be able to read that culture-formatted text.
			q1 = q1 + " and ChallanDate >='" + SqlText(fromdate) + "' and ChallanDate <='" + dtadd + "'";
		}
		if (fromdate != "" && todate == "")
		{
			q1 = q1 + " and ChallanDate >='" + SqlText(fromdate) + "'";
		}
		// With only an upper bound, the same one-day shift applies, so the whole ToDate day is
		// included.
		if (fromdate == "" && todate != "")
		{
			DateTime dtadd;
			dtadd = Convert.ToDateTime(todate);
			dtadd = dtadd.AddDays(1);
			q1 = q1 + " and ChallanDate <='" + dtadd + "'";
		}
		if (custid != 0)
		{
			// custid is an int, so joining it into the string can only add digits and a possible
			// minus sign.
			q1 = q1 + " and tbch.CustID=" + custid;
		}
        // Internal reports match the sample name exactly, unlike the substring match in
        // CustomReport.
        if (sampleno != "" && sampleno != "null")
        {
            q1 = q1 + " and ItemNm='" + SqlText(sampleno) +"'";
        }
        if(status != "" && status != "null" && status != "All")
		{
			q1 = q1 + " and Status='" + SqlText(status) + "'";
		}
		// The whole result is read into a DataSet before any BindReport call. Its rows therefore
		// stay in memory even though the later calls reuse dbobj for their own commands.
		dbobj.dbManager.Open();
		DataSet ds = dbobj.dbManager.ExecuteDataSet(CommandType.Text, q1);
		// If the DataSet holds no table at all, neither branch runs and lblMsg keeps the
		// visibility it already had.
		if (ds.Tables.Count > 0)
		{
			if (ds.Tables[0].Rows.Count > 0)
			{
				lblMsg.Visible = false;
				for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
				{
					// One call per challan, in the order the server returns the rows. The query
					// has no ORDER BY, so that order is not fixed.
					BindReport(Convert.ToInt32(ds.Tables[0].Rows[i]["ChallanID"]));
				}
			}
			else
			{
				lblMsg.Visible = true;
			}
		}
	}
	/// <summary>
	/// For one challan, fetches its items through sp_tbChallanItem, and for each item builds a
	/// bordered table. Each item table holds fixed heading rows and today's date, plus one nested
	/// block per test: the test method, a results grid per parameter, a remark box and the tester's
	/// name. A page-break table follows each item.
	/// </summary>
	public void BindReport(int challanID)
	{
		string Q1 = "";
		string Custchallanno = "";
		string challnaDate = "";
		// challanID is an int, so it is joined into the query text directly; the reader then takes
		// only the first row.
		Q1 = "select Cust_ChallanNo,REPLACE(CONVERT(VARCHAR(11), ChallanDate, 106), ' ', '-')as  ChallanDate  from tbChallanMaster tbch " + "where  tbch.challanid=" + challanID;
		dbobj.dbManager.Open();
		dbobj.dbManager.ExecuteReader(CommandType.Text, Q1);
		if (dbobj.dbManager.DataReader.Read())
		{
			if (Convert.ToString(dbobj.dbManager.DataReader["Cust_Challanno"]) != "")
			{
				Custchallanno = Convert.ToString(dbobj.dbManager.DataReader["Cust_Challanno"]);
			}
			if (Convert.ToString(dbobj.dbManager.DataReader["ChallanDate"]) != "")
			{
				challnaDate = Convert.ToString(dbobj.dbManager.DataReader["ChallanDate"]);
			}
		}
		int ItemId = 0;
		dbobj.dbManager.Open();
		// The list is sized for exactly the fourteen AddParameters calls that follow, at indices 0
		// to 13. The flag value and the Status text Tested are passed through to the stored
		// procedure unchanged.
		dbobj.dbManager.CreateParameters(14);
		dbobj.dbManager.AddParameters(0, "@flag", 15, "Input", 0);
		dbobj.dbManager.AddParameters(1, "@ItemID", 0, "Input", 0);
		dbobj.dbManager.AddParameters(2, "@ChallanID", challanID, "Input", 0);
		dbobj.dbManager.AddParameters(3, "@ItemNm", "", "Input", 0);
		dbobj.dbManager.AddParameters(4, "@ItemDescription", "", "Input", 0);
		dbobj.dbManager.AddParameters(5, "@Qty", "0", "Input", 0);
		dbobj.dbManager.AddParameters(6, "@Returnable", "0", "Input", 0);
		dbobj.dbManager.AddParameters(7, "@Specification", "", "Input", 0);
		dbobj.dbManager.AddParameters(8, "@Grade", "", "Input", 0);
		dbobj.dbManager.AddParameters(9, "@Status", "Tested", "Input", 0);
		dbobj.dbManager.AddParameters(10, "@SpecimenID", 0, "Input", 0);
		// The three trailing parameters are outputs; the two string outputs are given size 150 so
		// the procedure has room to write text into them.
		dbobj.dbManager.AddParameters(11, "@ResultId", 0, "Output", 0);
		dbobj.dbManager.AddParameters(12, "@OutParaID", "inoutparam", "Output", 150);
		dbobj.dbManager.AddParameters(13, "@OutParaTable", "inoutparam", "Output", 150);
		// The item rows are copied into a DataSet first, because the per-item loop below issues
		// many more commands through dbobj.
		DataSet ds = dbobj.dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_tbChallanItem");
		if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
		{
			for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
			{
				// Only a non-empty ItemID is converted; ItemId starts at 0, and that is the value
				// the test section below checks before querying tests.
				if (Convert.ToString(ds.Tables[0].Rows[i]["ItemID"]) != "")
				{
					ItemId = Convert.ToInt32(ds.Tables[0].Rows[i]["ItemID"]);
				}
				// Outer table for one item: full width, one-pixel border, and collapsed borders so
				// the nested grids print as single lines.
				HtmlTable tblSampleCustomReport = new HtmlTable();
				tblSampleCustomReport.Style.Add("border-collapse", "collapse");
				tblSampleCustomReport.Width = "100%";
				tblSampleCustomReport.Border = 1;
				HtmlTableRow tblrowSampleCustom = new HtmlTableRow();
				// A blank spacer row spanning both columns sits above the headings.
				HtmlTableCell tblcelSpace = new HtmlTableCell();
				tblcelSpace.InnerHtml = "&nbsp;&nbsp;";
				tblcelSpace.Align = "left";
				tblcelSpace.Width = "100%";
				tblcelSpace.ColSpan = 2;
				tblrowSampleCustom.Controls.Add(tblcelSpace);
				tblSampleCustomReport.Controls.Add(tblrowSampleCustom);
				tblrowSampleCustom = new HtmlTableRow();


				// Two centred heading rows carry fixed organisation name and address text, each
				// spanning both columns.
				tblcelSpace = new HtmlTableCell();
				tblcelSpace.InnerHtml = "<b>EXAMPLE MATERIAL LABS</b>";
				tblcelSpace.Align = "Center";
				tblcelSpace.ColSpan = 2;
				tblrowSampleCustom.Controls.Add(tblcelSpace);
				tblSampleCustomReport.Controls.Add(tblrowSampleCustom);
				tblrowSampleCustom = new HtmlTableRow();

				tblcelSpace = new HtmlTableCell();
				tblcelSpace.InnerHtml = "<b>Plot 12, Industrial Estate, Example City-100001</b>";
				tblcelSpace.Align = "Center";
				tblcelSpace.ColSpan = 2;
				tblrowSampleCustom.Controls.Add(tblcelSpace);
				tblSampleCustomReport.Controls.Add(tblrowSampleCustom);
				string testmethod = "";

                // Reassigned for every test row below; each test gets its own grid.
                HtmlTable tblSubreport1 = null; 

				// Date row split 25/75 between label and value. It shows today's date at render
				// time, not the challan date.
				tblrowSampleCustom = new HtmlTableRow();
				tblcelSpace = new HtmlTableCell();
				tblcelSpace.InnerHtml = "<b> Date :</b>";
				tblcelSpace.Align = "Center";
				tblcelSpace.Width = "25%";
				tblrowSampleCustom.Controls.Add(tblcelSpace);
				tblcelSpace = new HtmlTableCell();
				DateTime d = DateTime.Now;
				tblcelSpace.Align = "left";
				// The dd-MMM-yyyy pattern gives a two-digit day, an abbreviated month name and a
				// four-digit year, matching the dd-mon-yyyy text the SQL queries produce.
				tblcelSpace.InnerHtml =  "<b>" +   Convert.ToString(d.ToString("dd-MMM-yyyy")) +"</b>" ;
				tblcelSpace.Width = "75%";
				tblrowSampleCustom.Controls.Add(tblcelSpace);
				tblSampleCustomReport.Controls.Add(tblrowSampleCustom);
				// These carry over between test rows; a row with an empty id keeps the value from
				// the row before it.
				int testid = 0;
				int testtypeid = 0;
				int cntreslt = 0;
				// With no item id, the item table ends after the date row and no test blocks are
				// added.
				if (ItemId != 0)
				{
					dbobj.dbManager.Open();

					// Eleven parameters at indices 0 to 10 query the tests recorded for this item;
					// only the item id varies, and the remaining inputs are zero or empty.
					dbobj.dbManager.CreateParameters(11);
					dbobj.dbManager.AddParameters(0, "@flag", 13, "Input", 0);
					dbobj.dbManager.AddParameters(1, "@TestID", 0, "Input", 0);
					dbobj.dbManager.AddParameters(2, "@ItemID", ItemId, "Input", 0);
					dbobj.dbManager.AddParameters(3, "@ParaID", "0", "Input", 0);
					dbobj.dbManager.AddParameters(4, "@TestTypeID", "0", "Input", 0);
					dbobj.dbManager.AddParameters(5, "@SampleIterationNo", "0", "Input", 0);
					dbobj.dbManager.AddParameters(6, "@Result", "", "Input", 0);
					dbobj.dbManager.AddParameters(7, "@Remark", "", "Input", 0);
					dbobj.dbManager.AddParameters(8, "@ResultId", 0, "Output", 0);
					dbobj.dbManager.AddParameters(9, "@OutParaID", "inoutparam", "Output", 150);
					dbobj.dbManager.AddParameters(10, "@OutParaTable", "inoutparam", "Output", 150);
					// Each row describes one test on the item and supplies TestID and TestTypeID.
					DataSet ds1 = dbobj.dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_tbSampleTestDetails");
					if (ds1.Tables.Count > 0 && ds1.Tables[0].Rows.Count > 0)
					{
						for (int j = 0; j < ds1.Tables[0].Rows.Count; j++)
						{
							if (Convert.ToString(ds1.Tables[0].Rows[j]["TestID"]) != "")
							{
								testid = Convert.ToInt32(ds1.Tables[0].Rows[j]["TestID"]);
							}
							if (Convert.ToString(ds1.Tables[0].Rows[j]["TestTypeID"]) != "")
							{
								testtypeid = Convert.ToInt32(ds1.Tables[0].Rows[j]["TestTypeID"]);
							}
							// The test method is looked up only when both ids are non-zero;
							// otherwise testmethod keeps its earlier value.
							if (testid != 0 && testtypeid != 0)
							{
								testmethod = getTestMethod(testid, testtypeid);
							}
							 // The number of Result columns for this test; it is 0 when
							 // getQuantity finds no test record, which leaves only the Elements
							 // and R/V headers.
							 cntreslt = Convert.ToInt32(getQuantity(ItemId,testtypeid));
							// The per-test table is 90% wide and centred inside its parent cell,
							// with no padding or spacing so the borders meet.
							tblSubreport1 = new HtmlTable();
							tblSubreport1.Style.Add("border-collapse", "collapse");
							tblSubreport1.Width = "90%";
							tblSubreport1.Border = 1;
							tblSubreport1.CellPadding =0;
							tblSubreport1.CellSpacing = 0;
							HtmlTableRow tblrowSubReport1 = new HtmlTableRow();
							HtmlTableCell tblcelSubreport1 = new HtmlTableCell();
							HtmlTableRow tblrowSubReport2 = new HtmlTableRow();
							HtmlTableCell tblCelSubreport = new HtmlTableCell();
							HtmlTableCell tblCellSubreport2 = new HtmlTableCell();
							DataSet dsSub = new DataSet();


							tblrowSubReport1 = new HtmlTableRow();

							tblcelSubreport1 = new HtmlTableCell();
							// Two-cell row: a label, then the method name HTML-encoded so that any
							// markup characters in it show as text.
							tblcelSubreport1.InnerHtml = "<b>Test Method  </b>";
							tblcelSubreport1.Align = "Center";
							tblcelSubreport1.Width = "25%";
							tblrowSubReport1.Controls.Add(tblcelSubreport1);
							tblcelSubreport1 = new HtmlTableCell();
							tblcelSubreport1.InnerHtml =HttpUtility.HtmlEncode(testmethod) ;
							tblcelSubreport1.Width = "75%";
							tblrowSubReport1.Controls.Add(tblcelSubreport1);

							tblSubreport1.Controls.Add(tblrowSubReport1);
							// Inner results grid, placed in a single cell spanning both columns of
							// the per-test table.
							HtmlTable tblSubReport = new HtmlTable();
							tblSubReport.Width = "100%";
							tblSubReport.Border = 1;
							tblSubReport.CellPadding =2;
							tblSubReport.CellSpacing = 2;
							tblSubReport.Style.Add("border-collapse", "collapse");
							tblrowSubReport1 = new HtmlTableRow();
							tblcelSubreport1 = new HtmlTableCell();
							
							tblcelSubreport1.Controls.Add(tblSubReport);
							tblcelSubreport1.Align = "left";
							tblcelSubreport1.Width = "100%";
							tblrowSubReport1.Controls.Add(tblcelSubreport1);
							tblcelSubreport1.ColSpan = 2;
							tblrowSubReport1.Controls.Add(tblcelSubreport1);
							tblSubreport1.Controls.Add(tblrowSubReport1);
							tblrowSubReport1 = new HtmlTableRow();
							tblcelSubreport1 = new HtmlTableCell();
							// Header row on a copper background. With cntreslt 3 it holds five
							// cells: the Elements label, Result1, Result2, Result3 and R/V.
							tblcelSubreport1.InnerHtml = "<b>Lab Ref : -><br>Elements </b>";
							tblrowSubReport1.Style.Add("background-color", "#B87333");
							tblrowSubReport1.Controls.Add(tblcelSubreport1);
							// Counting starts at 1 so the labels read Result1 to ResultN rather
							// than from zero.
							for (int h = 1; h <= cntreslt; h++)
							{
								tblcelSubreport1 = new HtmlTableCell();
								tblcelSubreport1.Align = "center";
								tblcelSubreport1.InnerHtml = "<b>Result" + h.ToString() + "</b>";
								tblrowSubReport1.Controls.Add(tblcelSubreport1);
							}
							tblcelSubreport1 = new HtmlTableCell();
							tblcelSubreport1.Align = "center";
							tblcelSubreport1.InnerHtml = "<b>R/V</b>";
							tblrowSubReport1.Controls.Add(tblcelSubreport1);
							tblSubReport.Controls.Add(tblrowSubReport1);
							DataSet dsSubParam = new DataSet();
							dbobj.dbManager.Open();
							// Twelve parameters fetch this item's test parameters for the current
							// test type. The @ParaID slot carries ItemId, and the name fields take
							// fixed placeholder text.
							dbobj.dbManager.CreateParameters(12);
							dbobj.dbManager.AddParameters(0, "@flag", 9, "Input", 0);
							dbobj.dbManager.AddParameters(1, "@ParaID", ItemId, "Input", 0);
							dbobj.dbManager.AddParameters(2, "@ParaNm", "temp", "Input", 0);
							dbobj.dbManager.AddParameters(3, "@ParaNomenclature", "temp", "Input", 0);
							dbobj.dbManager.AddParameters(4, "@ParaDescription", "temp", "Input", 0);
							dbobj.dbManager.AddParameters(5, "@TestTypeID", testtypeid, "Input", 0);
							dbobj.dbManager.AddParameters(6, "@Unit", "", "Input", 0);
							dbobj.dbManager.AddParameters(7, "@ParaDataType", "", "Input", 0);
							dbobj.dbManager.AddParameters(8, "@SetAsDefault", "0", "Input", 0);
							dbobj.dbManager.AddParameters(9, "@ResultId", "inoutparam", "Output", 150);
							dbobj.dbManager.AddParameters(10, "@OutParaID", "inoutparam", "Output", 150);
							dbobj.dbManager.AddParameters(11, "@OutParaTable", "inoutparam", "Output", 150);
							dsSubParam = dbobj.dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_tbTestParaMaster");
							// Each parameter row becomes one grid row: its name, its result cells,
							// then its R/V range.
							for (int b = 0; b < dsSubParam.Tables[0].Rows.Count; b++)
							{
								tblrowSubReport1 = new HtmlTableRow();
								tblcelSubreport1 = new HtmlTableCell();
								tblcelSubreport1.Align = "Left";
								// The name is HTML-encoded because it comes straight from the
								// database.
								tblcelSubreport1.InnerHtml = HttpUtility.HtmlEncode(Convert.ToString(dsSubParam.Tables[0].Rows[b]["ParaNm"]));
								tblrowSubReport1.Controls.Add(tblcelSubreport1);
								// For each parameter, a fresh eleven-parameter list asks for the
								// stored results of this item, parameter and test type.
								dbobj.dbManager.Open();
								dbobj.dbManager.CreateParameters(11);
								dbobj.dbManager.AddParameters(0, "@flag", 11, "Input", 0);
								dbobj.dbManager.AddParameters(1, "@TestID", "0", "Input", 0);
								dbobj.dbManager.AddParameters(2, "@ItemID", Convert.ToInt32(ItemId), "Input", 0);
								dbobj.dbManager.AddParameters(3, "@ParaID", Convert.ToInt32(dsSubParam.Tables[0].Rows[b]["ParaID"]), "Input", 0);
								dbobj.dbManager.AddParameters(4, "@TestTypeID", testtypeid, "Input", 0);
								dbobj.dbManager.AddParameters(5, "@SampleIterationNo", "0", "Input", 0);
								dbobj.dbManager.AddParameters(6, "@Result", "", "Input", 0);
								dbobj.dbManager.AddParameters(7, "@Remark", "", "Input", 0);
								dbobj.dbManager.AddParameters(8, "@ResultId", 0, "Output", 0);
								dbobj.dbManager.AddParameters(9, "@OutParaID", "inoutparam", "Output", 150);
								dbobj.dbManager.AddParameters(10, "@OutParaTable", "inoutparam", "Output", 150);
								DataSet ds2 = dbobj.dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_tbSampleTestDetails");
								if (ds2.Tables.Count > 0)
								{
									if (ds2.Tables[0].Rows.Count > 0)
									{
										for (int k = 0; k < ds2.Tables[0].Rows.Count; k++)
										{
											// A cell is added only for result rows whose ParaID
											// equals this parameter's, so the number of cells
											// follows the matching rows rather than cntreslt.
											if (Convert.ToInt32(dsSubParam.Tables[0].Rows[b]["ParaID"]) == Convert.ToInt32(ds2.Tables[0].Rows[k]["ParaID"]))
											{
												tblcelSubreport1 = new HtmlTableCell();
												tblcelSubreport1.Align = "center";
												if (Convert.ToString(ds2.Tables[0].Rows[k]["Result"]) != "")
												{
													// Convert.ToDecimal throws on non-numeric text. The
													// value is formatted with the current culture, and
													// decimal keeps its scale, so a stored 12.50 prints
													// as 12.50.
													tblcelSubreport1.InnerHtml = Convert.ToDecimal(ds2.Tables[0].Rows[k]["Result"]).ToString();
												}
												else
												{
													tblcelSubreport1.InnerHtml = "-NA-";
												}
												tblrowSubReport1.Controls.Add(tblcelSubreport1);
											}
											tblSubReport.Controls.Add(tblrowSubReport1);
										}
									}
									else
									{
										// With no result rows at all, cntreslt cells reading -NA-
										// keep the row aligned with the header; for example,
										// cntreslt 2 adds two such cells.
										for (int f = 0; f < cntreslt; f++)
										{
											tblcelSubreport1 = new HtmlTableCell();
											tblcelSubreport1.Align = "center";
											tblcelSubreport1.InnerHtml = "-NA-";
											tblrowSubReport1.Controls.Add(tblcelSubreport1);
										}
									}

								}
								// The R/V cell is always added, even when both limits are empty,
								// so the column stays aligned.
								tblcelSubreport1 = new HtmlTableCell();
								tblcelSubreport1.Align = "center";
								// With MinValue 10 and MaxValue 20 the cell reads 10 To 20. With
								// only a minimum of 10 it reads 10 Min., and with only a maximum
								// of 20 it reads 20 Max. With neither limit, the cell is left
								// empty.
								if (Convert.ToString(dsSubParam.Tables[0].Rows[b]["MinValue"]) != "" && Convert.ToString(dsSubParam.Tables[0].Rows[b]["MaxValue"]) != "")
								{
									tblcelSubreport1.InnerHtml = HttpUtility.HtmlEncode(Convert.ToString(dsSubParam.Tables[0].Rows[b]["MinValue"])) + "   To   " + HttpUtility.HtmlEncode(Convert.ToString(dsSubParam.Tables[0].Rows[b]["MaxValue"]));
								}
								else if (Convert.ToString(dsSubParam.Tables[0].Rows[b]["MinValue"]) != "" && Convert.ToString(dsSubParam.Tables[0].Rows[b]["MaxValue"]) == "")
								{
									tblcelSubreport1.InnerHtml = HttpUtility.HtmlEncode(Convert.ToString(dsSubParam.Tables[0].Rows[b]["MinValue"])) + " Min.";
								}
								else if (Convert.ToString(dsSubParam.Tables[0].Rows[b]["MinValue"]) == "" && Convert.ToString(dsSubParam.Tables[0].Rows[b]["MaxValue"]) != "")
								{
									tblcelSubreport1.InnerHtml = HttpUtility.HtmlEncode(Convert.ToString(dsSubParam.Tables[0].Rows[b]["MaxValue"])) + " Max.";
								}
								tblrowSubReport1.Controls.Add(tblcelSubreport1);
								tblSubReport.Controls.Add(tblrowSubReport1);
							}
							
							// Remark row holding an empty, editable multiline TextBox 365 pixels
							// wide, so a remark can be typed in before printing.
							tblrowSubReport2 = new HtmlTableRow();
							tblCelSubreport = new HtmlTableCell();
							tblCelSubreport.InnerHtml = "<b>Remark : </b>";
							tblCelSubreport.Align = "Center";
							tblrowSubReport2.Controls.Add(tblCelSubreport);
							tblCellSubreport2 = new HtmlTableCell();
							tblCellSubreport2.Align = "left";
							TextBox txtRemark = new TextBox();
							txtRemark.Width = 365;
							txtRemark.TextMode = TextBoxMode.MultiLine;
							tblCellSubreport2.Controls.Add(txtRemark);
							tblrowSubReport2.Controls.Add(tblCellSubreport2);

							tblSubreport1.Controls.Add(tblrowSubReport2);
							tblrowSubReport2 = new HtmlTableRow();
							tblCelSubreport = new HtmlTableCell();
							tblCelSubreport.InnerHtml = "<b>Testing Personnel:</b>";
							tblCelSubreport.Align = "Center";
							tblrowSubReport2.Controls.Add(tblCelSubreport);
							tblCellSubreport2 = new HtmlTableCell();
							// The tester name is HTML-encoded and appears empty when getTesterName
							// finds no non-empty UserNm.
							tblCellSubreport2.InnerHtml = "<b>" +  HttpUtility.HtmlEncode(getTesterName(testid, testtypeid)) + "</b>";
							tblCellSubreport2.Align = "Left";
							tblrowSubReport2.Controls.Add(tblCellSubreport2);
							tblSubreport1.Controls.Add(tblrowSubReport2);

							// The finished per-test table is wrapped in a centred cell spanning
							// both columns and added as a new row of the item table.
							tblrowSubReport2 = new HtmlTableRow();
							tblCelSubreport = new HtmlTableCell();
							tblCelSubreport.ColSpan =2;
							tblCelSubreport.Align = "center";
							tblCelSubreport.Controls.Add(tblSubreport1);
							tblrowSubReport2.Controls.Add(tblCelSubreport);

							tblSampleCustomReport.Controls.Add(tblrowSubReport2);

						}
					}
				}
				// The item table goes into the div first, then a separate one-row table follows
				// it.
				divCustom.Controls.Add(tblSampleCustomReport);
				tblSampleCustomReport = new HtmlTable();
				tblrowSampleCustom = new HtmlTableRow();
				tblcelSpace = new HtmlTableCell();
				// page-break-before: always makes the next item start on a new printed page. The
				// break follows every item, including the last one.
				tblcelSpace.Style.Add("page-break-before", "always");
				tblcelSpace.InnerHtml = "</br></br>";
				tblrowSampleCustom.Controls.Add(tblcelSpace);
				tblSampleCustomReport.Controls.Add(tblrowSampleCustom);
				divCustom.Controls.Add(tblSampleCustomReport);
			}
		}
	}
	/// <summary>
	/// Same filtering as InternalReport, except that the sample name is matched as a substring and
	/// an extra customer-name substring filter is applied. Each challan id is passed to
	/// BindSampleCustomReport.
	/// </summary>
	public void CustomReport()
	{
		DataView innerView = new DataView();
		string q1 = "select distinct(tbch.ChallanID),Cust_Challanno,REPLACE(CONVERT(VARCHAR(11), ChallanDate, 106), ' ', '-')as  fChallanDate from " + "tbChallanMaster tbch inner join tbChallanItem tbi on tbi.challanid=tbch.challanid where 1=1";
		if (fromdate != "" && todate != "")
		{
			DateTime dtadd;
			dtadd = Convert.ToDateTime(todate);
			dtadd = dtadd.AddDays(1);
			q1 = q1 + " and ChallanDate >='" + SqlText(fromdate) + "' and ChallanDate <='" + dtadd + "'";
		}
		if (fromdate != "" && todate == "")
		{
			q1 = q1 + " and ChallanDate >='" + SqlText(fromdate) + "'";
		}
		if (fromdate == "" && todate != "")
		{
			DateTime dtadd;
			dtadd = Convert.ToDateTime(todate);
			dtadd = dtadd.AddDays(1);
			q1 = q1 + " and ChallanDate <='" + dtadd + "'";
		}
		if (custid != 0)
		{
			q1 = q1 + " and tbch.CustID=" + custid;
		}
        if (sampleno != "" && sampleno != "null")
            q1 = q1 + " and ItemNm like '%" + SqlText(sampleno) + "%'";
        if (status != "" && status != "null" && status != "All")
		{
			// As in the internal report, an empty status, the text null or All adds no condition.
			q1 = q1 + " and Status='" + SqlText(status) + "'";
        }
        if (strCustnm != "" && strCustnm != "null")
            q1 = q1 + " and CustNm like '%" + SqlText(strCustnm) + "%'";
		dbobj.dbManager.Open();
		// As in InternalReport, the challan ids are held in a DataSet while each bind call runs
		// its own commands.
		DataSet ds = dbobj.dbManager.ExecuteDataSet(CommandType.Text, q1);
		if (ds.Tables.Count > 0)
		{
			if (ds.Tables[0].Rows.Count > 0)
			{
				lblMsg.Visible = false;
				for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
				{
					BindSampleCustomReport(Convert.ToInt32(ds.Tables[0].Rows[i]["ChallanID"]));
				}
			}
			else
			{
				lblMsg.Visible = true;
			}
		}
	}
	/// <summary>
	/// Builds a single header table for one challan. It shows a certificate number, today's date,
	/// fixed party, sample and specification text, and the challan number and date read from
	/// tbChallanMaster.
	/// </summary>
	public void creatTable(int challanID)
	{
		string Custchallanno = "";
		string challnaDate = "";
		// Only the challan number and its dd-mon-yyyy date are taken from the first row the reader
		// returns.
		string Q1 = "select Cust_ChallanNo,REPLACE(CONVERT(VARCHAR(11), ChallanDate, 106), ' ', '-')as  ChallanDate  from tbChallanMaster tbch " + "where  tbch.challanid=" + challanID;
		dbobj.dbManager.Open();
		dbobj.dbManager.ExecuteReader(CommandType.Text, Q1);
		if (dbobj.dbManager.DataReader.Read())
		{
			if (Convert.ToString(dbobj.dbManager.DataReader["Cust_Challanno"]) != "")
			{
				Custchallanno = Convert.ToString(dbobj.dbManager.DataReader["Cust_Challanno"]);
			}
			if (Convert.ToString(dbobj.dbManager.DataReader["ChallanDate"]) != "")
			{
				challnaDate = Convert.ToString(dbobj.dbManager.DataReader["ChallanDate"]);
			}
		}
		string Certificateno = "";
		dbobj.dbManager.Open();
		// The fourteen item parameters are filled as in BindReport, but with flag 14 and an empty
		// Status.
		dbobj.dbManager.CreateParameters(14);
		dbobj.dbManager.AddParameters(0, "@flag", 14, "Input", 0);
		dbobj.dbManager.AddParameters(1, "@ItemID", 0, "Input", 0);
		dbobj.dbManager.AddParameters(2, "@ChallanID", challanID, "Input", 0);
		dbobj.dbManager.AddParameters(3, "@ItemNm", "", "Input", 0);
		dbobj.dbManager.AddParameters(4, "@ItemDescription", "", "Input", 0);
		dbobj.dbManager.AddParameters(5, "@Qty", "0", "Input", 0);
		dbobj.dbManager.AddParameters(6, "@Returnable", "0", "Input", 0);
		dbobj.dbManager.AddParameters(7, "@Specification", "", "Input", 0);
		dbobj.dbManager.AddParameters(8, "@Grade", "", "Input", 0);
		dbobj.dbManager.AddParameters(9, "@Status", "", "Input", 0);
		dbobj.dbManager.AddParameters(10, "@SpecimenID", 0, "Input", 0);
		dbobj.dbManager.AddParameters(11, "@ResultId", 0, "Output", 0);
		dbobj.dbManager.AddParameters(12, "@OutParaID", "inoutparam", "Output", 150);
		dbobj.dbManager.AddParameters(13, "@OutParaTable", "inoutparam", "Output", 150);
		DataSet ds = dbobj.dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_tbChallanItem");
		// The connection is closed once the DataSet is filled; the table below is built without
		// further database calls.
		dbobj.dbManager.Close();
		HtmlTable tblSampleCustomReport = new HtmlTable();
		tblSampleCustomReport.Width = "99%";
		tblSampleCustomReport.Style.Add("border-collapse", "collapse");
		tblSampleCustomReport.Border = 1;
		tblSampleCustomReport.CellPadding = 0;
		tblSampleCustomReport.CellSpacing = 0;
		HtmlTableRow tblrowSampleCustom = new HtmlTableRow();
		// The first row ends up with four cells (certificate label and value, date label and
		// value). That is why the value cells in later rows use ColSpan 3: the label takes one
		// column and the value covers the other three.
		HtmlTableCell tblcelCtficateno = new HtmlTableCell();
		HtmlTableCell tblcelCtficateno1 = new HtmlTableCell();
		tblcelCtficateno.Align = "left";
		tblcelCtficateno.InnerHtml = "<b>Certificate No:</b>";
		tblrowSampleCustom.Controls.Add(tblcelCtficateno);
		tblcelCtficateno1.Align = "left";
		tblcelCtficateno1.InnerHtml = "<b>" + Certificateno + "</b>";
		tblrowSampleCustom.Controls.Add(tblcelCtficateno1);
		tblSampleCustomReport.Controls.Add(tblrowSampleCustom);
		tblcelCtficateno = new HtmlTableCell();
		tblcelCtficateno1 = new HtmlTableCell();
		tblcelCtficateno.Align = "left";
		tblcelCtficateno.InnerHtml = "<b>Date:</b>";
		tblrowSampleCustom.Controls.Add(tblcelCtficateno);
		tblcelCtficateno1.Align = "center";
		// Like the other reports, this header shows the render-time date, not the challan date.
		DateTime d = DateTime.Now;
		tblcelCtficateno1.Style.Add("font-weight", "bold");
		tblcelCtficateno1.InnerHtml = "<b>" + Convert.ToString(d.ToString("dd-MMM-yyyy")) + "</b>";
		tblrowSampleCustom.Controls.Add(tblcelCtficateno1);
		tblSampleCustomReport.Controls.Add(tblrowSampleCustom);

		tblrowSampleCustom = new HtmlTableRow();
		tblcelCtficateno = new HtmlTableCell();
		tblcelCtficateno1 = new HtmlTableCell();
		tblcelCtficateno.Align = "left";
		tblcelCtficateno.InnerHtml = "<b>Party's Name & Add.</b>";
		tblrowSampleCustom.Controls.Add(tblcelCtficateno);
		tblcelCtficateno1.Align = "left";
		tblcelCtficateno1.InnerHtml = "<b>M/s.Contoso Forgings Pvt <br>Plot 34, Industrial Estate, Example City.</b>";
		tblcelCtficateno1.ColSpan = 3;
		tblrowSampleCustom.Controls.Add(tblcelCtficateno1);
		tblSampleCustomReport.Controls.Add(tblrowSampleCustom);

		tblrowSampleCustom = new HtmlTableRow();
		tblcelCtficateno = new HtmlTableCell();
		tblcelCtficateno1 = new HtmlTableCell();
		tblcelCtficateno.Align = "left";
		tblcelCtficateno.InnerHtml = "<b>Challan No:</b>";
		tblrowSampleCustom.Controls.Add(tblcelCtficateno);
		tblcelCtficateno1.Align = "left";
		// The challan number and date come from the database, so both are HTML-encoded before
		// going into the markup.
		tblcelCtficateno1.InnerHtml = "<b>" + HttpUtility.HtmlEncode(Custchallanno) + "</b>";
		tblrowSampleCustom.Controls.Add(tblcelCtficateno1);
		tblcelCtficateno = new HtmlTableCell();
		tblcelCtficateno1 = new HtmlTableCell();
		tblcelCtficateno.Align = "left";
		tblcelCtficateno.InnerHtml = "<b>Date:</b>";
		tblrowSampleCustom.Controls.Add(tblcelCtficateno);
		tblcelCtficateno1.Align = "left";
		tblcelCtficateno1.InnerHtml = "<b>" + HttpUtility.HtmlEncode(challnaDate) + "</b>";
		tblrowSampleCustom.Controls.Add(tblcelCtficateno1);
		tblSampleCustomReport.Controls.Add(tblrowSampleCustom);

		tblrowSampleCustom = new HtmlTableRow();
		tblcelCtficateno = new HtmlTableCell();
		tblcelCtficateno1 = new HtmlTableCell();
		tblcelCtficateno.Align = "left";
		tblcelCtficateno.InnerHtml = "<b>Sample Described as :</b>";
		tblrowSampleCustom.Controls.Add(tblcelCtficateno);
		tblcelCtficateno1.Align = "left";
		tblcelCtficateno1.InnerHtml = "<b>Rod Sample H.No.FS-9007, HW83</b>";
		tblcelCtficateno1.ColSpan = 3;
		tblrowSampleCustom.Controls.Add(tblcelCtficateno1);
		tblSampleCustomReport.Controls.Add(tblrowSampleCustom);

		tblrowSampleCustom = new HtmlTableRow();
		tblcelCtficateno = new HtmlTableCell();
		tblcelCtficateno1 = new HtmlTableCell();
		tblcelCtficateno.Align = "left";
		tblcelCtficateno.InnerHtml = "<b>Specification:</b>";
		tblrowSampleCustom.Controls.Add(tblcelCtficateno);
		tblcelCtficateno1.Align = "left";
		tblcelCtficateno1.InnerHtml = "<b>EN-10222-5:1999 Gr.X2CrNiMo17-12-2 (1.4404)</b>";
		tblcelCtficateno1.ColSpan = 3;
		tblrowSampleCustom.Controls.Add(tblcelCtficateno1);
		tblSampleCustomReport.Controls.Add(tblrowSampleCustom);

		// Appends the finished header to the div, then closes the connection a second time.
		divCustom.Controls.Add(tblSampleCustomReport);
		dbobj.dbManager.Close();
	}
	/// <summary>
	/// Finds how many result columns a test needs, in two steps. sp_tbSampleTest is first called
	/// for the item to obtain a test id through its output parameters. If that succeeds,
	/// sp_tbSampleTestType is asked for a scalar quantity for that test id and test type. Returns 0
	/// whenever no test id is obtained.
	/// </summary>
	public int getQuantity(int ItemID,int testtypeid)
	{
		int quantity = 0;
		int testid = 0;
		dbobj.dbManager.Open();
		dbobj.dbManager.CreateParameters(12);
		dbobj.dbManager.AddParameters(0, "@flag", 3, "Input", 0);
		dbobj.dbManager.AddParameters(1, "@TestID", 0, "Input", 0);
		// Both date inputs receive the current time, since the procedure takes dates even for this
		// lookup.
		dbobj.dbManager.AddParameters(2, "@TestedDate", DateTime.Now, "Input", 0);
		dbobj.dbManager.AddParameters(3, "@ItemID", ItemID, "Input", 0);
		dbobj.dbManager.AddParameters(4, "@Result", "", "Input", 0);
		dbobj.dbManager.AddParameters(5, "@Remark", "", "Input", 0);
		dbobj.dbManager.AddParameters(6, "@Assignedto", 0, "Input", 0);
		dbobj.dbManager.AddParameters(7, "@AssignedDate", DateTime.Now, "Input", 0);
		dbobj.dbManager.AddParameters(8, "@Department", "0", "Input", 0);
		dbobj.dbManager.AddParameters(9, "@ResultId", 0, "Output", 0);
		dbobj.dbManager.AddParameters(10, "@OutParaID", "inoutparam", "Output", 150);
		dbobj.dbManager.AddParameters(11, "@OutParaTable", "inoutparam", "Output", 150);
		// No rows are read here; the result comes back only through the output parameters, which
		// are read by index after the call.
		dbobj.dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "sp_tbSampleTest");
		// Index 9 is @ResultId and index 10 is @OutParaID. For example, ResultId 1 with OutParaID
		// 42 gives testid 42. Any other ResultId leaves testid at 0.
		if (Convert.ToString(dbobj.dbManager.Parameters[9].Value.ToString().Trim()) == "1")
		{
			if (Convert.ToString(dbobj.dbManager.Parameters[10].Value.ToString().Trim()) != "")
			{
				testid = Convert.ToInt32(dbobj.dbManager.Parameters[10].Value.ToString().Trim());
			}
		}
		if (testid != 0)
		{
			dbobj.dbManager.Open();
			// A fresh seven-parameter list replaces the one above, since the first call's outputs
			// have already been read.
			dbobj.dbManager.CreateParameters(7);
			dbobj.dbManager.AddParameters(0, "@flag", 3, "Input", 0);
			dbobj.dbManager.AddParameters(1, "@TestID", testid, "Input", 0);
			dbobj.dbManager.AddParameters(2, "@TestTypeID", testtypeid, "Input", 0);
			dbobj.dbManager.AddParameters(3, "@Quantity", 0, "Input", 0);
			dbobj.dbManager.AddParameters(4, "@ResultId", 0, "Output", 0);
			dbobj.dbManager.AddParameters(5, "@OutParaID", "inoutparam", "Output", 150);
			dbobj.dbManager.AddParameters(6, "@OutParaTable", "inoutparam", "Output", 150);
			// A null scalar converts to 0 columns; a value that cannot be read as an integer makes
			// Convert.ToInt32 throw.
			quantity = Convert.ToInt32(dbobj.dbManager.ExecuteScalar(CommandType.StoredProcedure, "sp_tbSampleTestType"));
		}
		return quantity;
	}
	/// <summary>
	/// Runs sp_tbTestMethod for the test and test type and returns TestMethodNm from the last row
	/// read. With no rows it returns an empty string.
	/// </summary>
	public string getTestMethod(int testid, int testtypeid)
	{
		string name = "";
		dbobj.dbManager.Open();
		dbobj.dbManager.CreateParameters(12);
		dbobj.dbManager.AddParameters(0, "@flag", 3, "Input", 0);
		dbobj.dbManager.AddParameters(1, "@TestMethodID", "0", "Input", 0);
		dbobj.dbManager.AddParameters(2, "@TestID", testid, "Input", 0);
		dbobj.dbManager.AddParameters(3, "@TestTypeId", testtypeid, "Input", 0);
		// The remark, observation and role inputs carry fixed values; only the two ids vary
		// between calls.
		dbobj.dbManager.AddParameters(4, "@Remark", "Satisfactory", "Input", 0);
		dbobj.dbManager.AddParameters(5, "@UserID", "0", "Input", 0);
		dbobj.dbManager.AddParameters(6, "@Observation", "--", "Input", 0);
		dbobj.dbManager.AddParameters(7, "@AssignedToRole", "0", "Input", 0);
		dbobj.dbManager.AddParameters(8, "@TestTypeStatus", "0", "Input", 0);
		dbobj.dbManager.AddParameters(9, "@ResultId", "inoutparam", "Output", 150);
		dbobj.dbManager.AddParameters(10, "@OutParaID", "inoutparam", "Output", 150);
		dbobj.dbManager.AddParameters(11, "@OutParaTable", "inoutparam", "Output", 150);

		dbobj.dbManager.ExecuteReader(CommandType.StoredProcedure, "sp_tbTestMethod");

		// Each row overwrites name, so when several rows come back, the last one wins.
		while (dbobj.dbManager.DataReader.Read())
		{
			name = Convert.ToString(dbobj.dbManager.DataReader["TestMethodNm"].ToString());
		}
		return name;
	}
	/// <summary>
	/// Same procedure and inputs as getTestMethod, but with flag 7. It returns the last non-empty
	/// UserNm the reader yields, or an empty string.
	/// </summary>
	public string getTesterName(int testid, int testtypeid)
	{
		string name = "";
		dbobj.dbManager.Open();
		dbobj.dbManager.CreateParameters(12);
		dbobj.dbManager.AddParameters(0, "@flag", 7, "Input", 0);
		dbobj.dbManager.AddParameters(1, "@TestMethodID", "0", "Input", 0);
		dbobj.dbManager.AddParameters(2, "@TestID", testid, "Input", 0);
		dbobj.dbManager.AddParameters(3, "@TestTypeId", testtypeid, "Input", 0);
		dbobj.dbManager.AddParameters(4, "@Remark", "Satisfactory", "Input", 0);
		dbobj.dbManager.AddParameters(5, "@UserID", "0", "Input", 0);
		dbobj.dbManager.AddParameters(6, "@Observation", "--", "Input", 0);
		dbobj.dbManager.AddParameters(7, "@AssignedToRole", "0", "Input", 0);
		dbobj.dbManager.AddParameters(8, "@TestTypeStatus", "0", "Input", 0);
		dbobj.dbManager.AddParameters(9, "@ResultId", "inoutparam", "Output", 150);
		dbobj.dbManager.AddParameters(10, "@OutParaID", "inoutparam", "Output", 150);
		dbobj.dbManager.AddParameters(11, "@OutParaTable", "inoutparam", "Output", 150);

		dbobj.dbManager.ExecuteReader(CommandType.StoredProcedure, "sp_tbTestMethod");

		while (dbobj.dbManager.DataReader.Read())
		{
			// Rows with an empty UserNm are skipped, so a later blank row cannot erase a name
			// found earlier.
			if (Convert.ToString(dbobj.dbManager.DataReader["UserNm"].ToString()) != "")
			{
				name = Convert.ToString(dbobj.dbManager.DataReader["UserNm"].ToString());
			}
		}
		return name;
	}
	/// <summary>
	/// Issues the same flag-7 call as getTesterName but reads the Remark column instead. It keeps
	/// the last non-empty remark, or returns an empty string.
	/// </summary>
	public string getTestRemark(int testid, int testtypeid)
	{
		string name = "";
		dbobj.dbManager.Open();
		dbobj.dbManager.CreateParameters(12);
		dbobj.dbManager.AddParameters(0, "@flag", 7, "Input", 0);
		dbobj.dbManager.AddParameters(1, "@TestMethodID", "0", "Input", 0);
		dbobj.dbManager.AddParameters(2, "@TestID", testid, "Input", 0);
		dbobj.dbManager.AddParameters(3, "@TestTypeId", testtypeid, "Input", 0);
		dbobj.dbManager.AddParameters(4, "@Remark", "Satisfactory", "Input", 0);
		dbobj.dbManager.AddParameters(5, "@UserID", "0", "Input", 0);
		dbobj.dbManager.AddParameters(6, "@Observation", "--", "Input", 0);
		dbobj.dbManager.AddParameters(7, "@AssignedToRole", "0", "Input", 0);
		dbobj.dbManager.AddParameters(8, "@TestTypeStatus", "0", "Input", 0);
		dbobj.dbManager.AddParameters(9, "@ResultId", "inoutparam", "Output", 150);
		dbobj.dbManager.AddParameters(10, "@OutParaID", "inoutparam", "Output", 150);
		dbobj.dbManager.AddParameters(11, "@OutParaTable", "inoutparam", "Output", 150);

		dbobj.dbManager.ExecuteReader(CommandType.StoredProcedure, "sp_tbTestMethod");

		while (dbobj.dbManager.DataReader.Read())
		{
			if (Convert.ToString(dbobj.dbManager.DataReader["Remark"].ToString()) != "")
			{
				name = Convert.ToString(dbobj.dbManager.DataReader["Remark"].ToString());
			}
		}
		return name;
	}
	/// <summary>
	/// For each item of a challan, builds a header table and test sections, then a separate footer
	/// table. The header shows the item name as the certificate number, today's date, fixed party
	/// text, challan number and date, the item description and a fixed specification. For each
	/// recorded test it adds a method row, a test-type row, a results grid and a remark.
	/// </summary>
	public void BindSampleInternalReport(int challanID)
	{
		string Custchallanno = "";
		string challnaDate = "";
		string Q1 = "select Cust_ChallanNo,REPLACE(CONVERT(VARCHAR(11), ChallanDate, 106), ' ', '-')as  ChallanDate  from tbChallanMaster tbch " + "where  tbch.challanid=" + challanID;
		dbobj.dbManager.Open();
		dbobj.dbManager.ExecuteReader(CommandType.Text, Q1);
		if (dbobj.dbManager.DataReader.Read())
		{
			if (Convert.ToString(dbobj.dbManager.DataReader["Cust_Challanno"]) != "")
			{
				Custchallanno = Convert.ToString(dbobj.dbManager.DataReader["Cust_Challanno"]);
			}
			if (Convert.ToString(dbobj.dbManager.DataReader["ChallanDate"]) != "")
			{
				challnaDate = Convert.ToString(dbobj.dbManager.DataReader["ChallanDate"]);
			}
		}
		int ItemId = 0;
		string ItemNm = "";
		string ItemDescription = "";
		dbobj.dbManager.Open();
		dbobj.dbManager.CreateParameters(14);
		// Uses the same fourteen item parameters as BindReport, including flag 15 and the Status
		// text Tested.
		dbobj.dbManager.AddParameters(0, "@flag", 15, "Input", 0);
		dbobj.dbManager.AddParameters(1, "@ItemID", 0, "Input", 0);
		dbobj.dbManager.AddParameters(2, "@ChallanID", challanID, "Input", 0);
		dbobj.dbManager.AddParameters(3, "@ItemNm", "", "Input", 0);
		dbobj.dbManager.AddParameters(4, "@ItemDescription", "", "Input", 0);
		dbobj.dbManager.AddParameters(5, "@Qty", "0", "Input", 0);
		dbobj.dbManager.AddParameters(6, "@Returnable", "0", "Input", 0);
		dbobj.dbManager.AddParameters(7, "@Specification", "", "Input", 0);
		dbobj.dbManager.AddParameters(8, "@Grade", "", "Input", 0);
		dbobj.dbManager.AddParameters(9, "@Status", "Tested", "Input", 0);
		dbobj.dbManager.AddParameters(10, "@SpecimenID", 0, "Input", 0);
		dbobj.dbManager.AddParameters(11, "@ResultId", 0, "Output", 0);
		dbobj.dbManager.AddParameters(12, "@OutParaID", "inoutparam", "Output", 150);
		dbobj.dbManager.AddParameters(13, "@OutParaTable", "inoutparam", "Output", 150);
		DataSet ds = dbobj.dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_tbChallanItem");
		if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
		{
			for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
			{
				if (Convert.ToString(ds.Tables[0].Rows[i]["ItemID"]) != "")
				{
					ItemId = Convert.ToInt32(ds.Tables[0].Rows[i]["ItemID"]);
				}
				if (Convert.ToString(ds.Tables[0].Rows[i]["ItemNm"]) != "")
				{
					ItemNm = Convert.ToString(ds.Tables[0].Rows[i]["ItemNm"]);
				}
				if (Convert.ToString(ds.Tables[0].Rows[i]["ItemDescription"]) != "")
				{
					ItemDescription = Convert.ToString(ds.Tables[0].Rows[i]["ItemDescription"]);
				}
				HtmlTable tblSampleCustomReport = new HtmlTable();
				tblSampleCustomReport.Width = "99%";
				tblSampleCustomReport.Style.Add("border-collapse", "collapse");
				tblSampleCustomReport.Border = 1;
				tblSampleCustomReport.CellPadding = 0;
				tblSampleCustomReport.CellSpacing = 0;
				HtmlTableRow tblrowSampleCustom = new HtmlTableRow();
				HtmlTableCell tblcelCtficateno = new HtmlTableCell();
				HtmlTableCell tblcelCtficateno1 = new HtmlTableCell();
				tblcelCtficateno.Align = "left";
				tblcelCtficateno.InnerHtml = "<b>Certificate No:</b>";
				tblrowSampleCustom.Controls.Add(tblcelCtficateno);
				tblcelCtficateno1.Align = "left";
				// The certificate-number cell shows the item name, HTML-encoded.
				tblcelCtficateno1.InnerHtml = "<b>" + HttpUtility.HtmlEncode(ItemNm) + "</b>";
				tblrowSampleCustom.Controls.Add(tblcelCtficateno1);
				tblSampleCustomReport.Controls.Add(tblrowSampleCustom);
				tblcelCtficateno = new HtmlTableCell();
				tblcelCtficateno1 = new HtmlTableCell();
				tblcelCtficateno.Align = "left";
				tblcelCtficateno.InnerHtml = "<b>Date:</b>";
				tblrowSampleCustom.Controls.Add(tblcelCtficateno);
				tblcelCtficateno1.Align = "center";
				DateTime d = DateTime.Now;
				tblcelCtficateno1.Style.Add("font-weight", "bold");
				tblcelCtficateno1.InnerHtml = "<b>" + Convert.ToString(d.ToString("dd-MMM-yyyy")) + "</b>";
				tblrowSampleCustom.Controls.Add(tblcelCtficateno1);
				tblSampleCustomReport.Controls.Add(tblrowSampleCustom);

				tblrowSampleCustom = new HtmlTableRow();
				tblcelCtficateno = new HtmlTableCell();
				tblcelCtficateno1 = new HtmlTableCell();
				tblcelCtficateno.Align = "left";
				tblcelCtficateno.InnerHtml = "<b>Party's Name & Add.</b>";
				tblrowSampleCustom.Controls.Add(tblcelCtficateno);
				tblcelCtficateno1.Align = "left";
				tblcelCtficateno1.InnerHtml = "<b>M/s.Contoso Forgings Pvt <br>Plot 34, Industrial Estate, Example City.</b>";
				tblcelCtficateno1.ColSpan = 3;
				tblrowSampleCustom.Controls.Add(tblcelCtficateno1);
				tblSampleCustomReport.Controls.Add(tblrowSampleCustom);

				tblrowSampleCustom = new HtmlTableRow();
				tblcelCtficateno = new HtmlTableCell();
				tblcelCtficateno1 = new HtmlTableCell();
				tblcelCtficateno.Align = "left";
				tblcelCtficateno.InnerHtml = "<b>Challan No:</b>";
				tblrowSampleCustom.Controls.Add(tblcelCtficateno);
				tblcelCtficateno1.Align = "left";
				tblcelCtficateno1.InnerHtml = "<b>" + HttpUtility.HtmlEncode(Custchallanno) + "</b>";
				tblrowSampleCustom.Controls.Add(tblcelCtficateno1);
				tblcelCtficateno = new HtmlTableCell();
				tblcelCtficateno1 = new HtmlTableCell();
				tblcelCtficateno.Align = "left";
				tblcelCtficateno.InnerHtml = "<b>Date:</b>";
				tblrowSampleCustom.Controls.Add(tblcelCtficateno);
				tblcelCtficateno1.Align = "left";
				tblcelCtficateno1.InnerHtml = "<b>" + HttpUtility.HtmlEncode(challnaDate) + "</b>";
				tblrowSampleCustom.Controls.Add(tblcelCtficateno1);
				tblSampleCustomReport.Controls.Add(tblrowSampleCustom);

				tblrowSampleCustom = new HtmlTableRow();
				tblcelCtficateno = new HtmlTableCell();
				tblcelCtficateno1 = new HtmlTableCell();
				tblcelCtficateno.Align = "left";
				tblcelCtficateno.InnerHtml = "<b>Sample Described as :</b>";
				tblrowSampleCustom.Controls.Add(tblcelCtficateno);
				tblcelCtficateno1.Align = "left";
				// The sample description comes from the item row and is HTML-encoded before
				// display.
				tblcelCtficateno1.InnerHtml = "<b>" + HttpUtility.HtmlEncode(ItemDescription) + "</b>";
				tblcelCtficateno1.ColSpan = 3;
				tblrowSampleCustom.Controls.Add(tblcelCtficateno1);
				tblSampleCustomReport.Controls.Add(tblrowSampleCustom);

				tblrowSampleCustom = new HtmlTableRow();
				tblcelCtficateno = new HtmlTableCell();
				tblcelCtficateno1 = new HtmlTableCell();
				tblcelCtficateno.Align = "left";
				tblcelCtficateno.InnerHtml = "<b>Specification:</b>";
				tblrowSampleCustom.Controls.Add(tblcelCtficateno);
				tblcelCtficateno1.Align = "left";
				tblcelCtficateno1.InnerHtml = "<b>EN-10222-5:1999 Gr.X2CrNiMo17-12-2 (1.4404)</b>";
				tblcelCtficateno1.ColSpan = 3;
				tblrowSampleCustom.Controls.Add(tblcelCtficateno1);
				tblSampleCustomReport.Controls.Add(tblrowSampleCustom);

				// The header table is added to the div before its test rows exist. Rows appended
				// to it later still render, because the page renders after this method has
				// finished.
				divCustom.Controls.Add(tblSampleCustomReport);
				// A second table holds only the signature row; it is given a red background
				// colour.
				HtmlTable tblSampleCustomReport1 = new HtmlTable();
				tblSampleCustomReport1.Style.Add("border-collapse", "collapse");
				tblSampleCustomReport1.Width = "99%";
				tblSampleCustomReport1.BgColor = "red";
				tblSampleCustomReport1.Border = 1;
				tblSampleCustomReport1.CellPadding = 0;
				tblSampleCustomReport1.CellSpacing = 0;
				HtmlTableRow tblrowSampleCustom1 = new HtmlTableRow();
				HtmlTableCell tblcelCtficateno3 = new HtmlTableCell();
				HtmlTableRow ltrow1 = new HtmlTableRow();
				HtmlTableCell ltcel1 = new HtmlTableCell();
				HtmlTableCell ltcel2 = new HtmlTableCell();
				DataSet dsSub = new DataSet();
				int testid = 0;
				int testtypeid = 0;
				dbobj.dbManager.Open();
				dbobj.dbManager.CreateParameters(11);
				// Flag 12 asks for the tests recorded for this item, with every other input zero
				// or empty.
				dbobj.dbManager.AddParameters(0, "@flag", 12, "Input", 0);
				dbobj.dbManager.AddParameters(1, "@TestID", "0", "Input", 0);
				dbobj.dbManager.AddParameters(2, "@ItemID", Convert.ToInt32(ItemId), "Input", 0);
				dbobj.dbManager.AddParameters(3, "@ParaID", "0", "Input", 0);
				dbobj.dbManager.AddParameters(4, "@TestTypeID", "0", "Input", 0);
				dbobj.dbManager.AddParameters(5, "@SampleIterationNo", "0", "Input", 0);
				dbobj.dbManager.AddParameters(6, "@Result", "", "Input", 0);
				dbobj.dbManager.AddParameters(7, "@Remark", "", "Input", 0);
				dbobj.dbManager.AddParameters(8, "@ResultId", 0, "Output", 0);
				dbobj.dbManager.AddParameters(9, "@OutParaID", "inoutparam", "Output", 150);
				dbobj.dbManager.AddParameters(10, "@OutParaTable", "inoutparam", "Output", 150);
				DataSet ds1 = dbobj.dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_tbSampleTestDetails");
				HtmlTableRow tblrowSubReport1 = new HtmlTableRow();
				HtmlTableCell tblcelSubreport1 = new HtmlTableCell();
				HtmlTable tblSubreport1 = new HtmlTable();
				if (ds1.Tables.Count > 0 && ds1.Tables[0].Rows.Count > 0)
				{
					int cntreslt = 0;
					for (int k = 0; k < ds1.Tables[0].Rows.Count; k++)
					{
						if (Convert.ToString(ds1.Tables[0].Rows[k]["TestID"]) != "")
						{
							testid = Convert.ToInt32(ds1.Tables[0].Rows[k]["TestID"]);
						}
						if (Convert.ToString(ds1.Tables[0].Rows[k]["TestTypeID"]) != "")
						{
							testtypeid = Convert.ToInt32(ds1.Tables[0].Rows[k]["TestTypeID"]);
						}
						// Sets how many Result columns the grid for this test gets.
						cntreslt = Convert.ToInt32(getQuantity(ItemId,testtypeid));
						
						tblrowSampleCustom = new HtmlTableRow();
						tblcelCtficateno = new HtmlTableCell();
						tblcelCtficateno1 = new HtmlTableCell();
						tblcelCtficateno.Align = "left";
						tblcelCtficateno.InnerHtml = "<b>Test Method :</b>";
						tblrowSampleCustom.Controls.Add(tblcelCtficateno);
						tblcelCtficateno1.Align = "left";
						string testmethod="";
						if (testid != 0 && testtypeid != 0)
						{
							testmethod = getTestMethod(testid, testtypeid);
						}
						// The method name is HTML-encoded and placed in a value cell spanning
						// three columns, like the header rows.
						tblcelCtficateno1.InnerHtml = "<b> " + HttpUtility.HtmlEncode(testmethod) + "</b>";
						tblcelCtficateno1.ColSpan = 3;
						tblrowSampleCustom.Controls.Add(tblcelCtficateno1);
						tblSampleCustomReport.Controls.Add(tblrowSampleCustom);

						tblrowSubReport1 = new HtmlTableRow();
						tblcelSubreport1 = new HtmlTableCell();
						tblSubreport1 = new HtmlTable();
						tblSubreport1.Style.Add("border-collapse", "collapse");
						tblSubreport1.Border = 1;
						tblSubreport1.Width = "100%";
						// Header order is Elements, Unit, Result1 to ResultN, R/V; with cntreslt
						// 2, that gives five header cells.
						tblcelSubreport1.InnerHtml = "<b>Lab Ref : -><br>Elements </b>";
						tblrowSubReport1.Style.Add("background-color", "#B87333");
						tblrowSubReport1.Controls.Add(tblcelSubreport1);
						tblcelSubreport1 = new HtmlTableCell();
						tblcelSubreport1.Align = "center";
						tblcelSubreport1.InnerHtml = "<b>Unit</b>";

						tblrowSubReport1.Controls.Add(tblcelSubreport1);
						tblSubreport1.Controls.Add(tblrowSubReport1);

						for (int p = 1; p <= cntreslt; p++)
						{
							tblcelSubreport1 = new HtmlTableCell();
							tblcelSubreport1.Align = "center";
							tblcelSubreport1.InnerHtml = "<b>Result" + p.ToString() + "</b>";
							tblrowSubReport1.Controls.Add(tblcelSubreport1);
						}
						tblcelSubreport1 = new HtmlTableCell();
						tblcelSubreport1.Align = "center";
						tblcelSubreport1.InnerHtml = "<b>R/V</b>";
						tblrowSubReport1.Controls.Add(tblcelSubreport1);
						tblSubreport1.Controls.Add(tblrowSubReport1);
						tblrowSampleCustom1 = new HtmlTableRow();
						ltcel1 = new HtmlTableCell();
						// The cell that holds the results grid spans four columns, matching the
						// width of the header table's rows.
						ltcel1.ColSpan = 4;
						HtmlTableRow tblrowSubReport2 = new HtmlTableRow();
						HtmlTableCell tblcelSubreport2 = new HtmlTableCell();
						tblcelSubreport2.Align = "left";
						tblcelSubreport2.Style.Add("font-weight", "bold");
						tblcelSubreport2.ColSpan = 4;
						// A bold row with the test-type name is added to the header table before
						// the grid, so each test reads: method, type name, results, remark.
						tblcelSubreport2.InnerHtml = HttpUtility.HtmlEncode(Convert.ToString(ds1.Tables[0].Rows[k]["TestTypeNm"]));
						tblrowSubReport2.Controls.Add(tblcelSubreport2);
						tblSampleCustomReport.Controls.Add(tblrowSubReport2);

						dbobj.dbManager.Open();
						dbobj.dbManager.CreateParameters(12);
						// The parameter list for this test type uses flag 10, where BindReport
						// uses flag 9.
						dbobj.dbManager.AddParameters(0, "@flag", 10, "Input", 0);
						dbobj.dbManager.AddParameters(1, "@ParaID", ItemId, "Input", 0);
						dbobj.dbManager.AddParameters(2, "@ParaNm", "temp", "Input", 0);
						dbobj.dbManager.AddParameters(3, "@ParaNomenclature", "temp", "Input", 0);
						dbobj.dbManager.AddParameters(4, "@ParaDescription", "temp", "Input", 0);
						dbobj.dbManager.AddParameters(5, "@TestTypeID", testtypeid, "Input", 0);
						dbobj.dbManager.AddParameters(6, "@Unit", "", "Input", 0);
						dbobj.dbManager.AddParameters(7, "@ParaDataType", "", "Input", 0);
						dbobj.dbManager.AddParameters(8, "@SetAsDefault", "0", "Input", 0);
						dbobj.dbManager.AddParameters(9, "@ResultId", "inoutparam", "Output", 150);
						dbobj.dbManager.AddParameters(10, "@OutParaID", "inoutparam", "Output", 150);
						dbobj.dbManager.AddParameters(11, "@OutParaTable", "inoutparam", "Output", 150);
						DataSet dsSubParam1 = dbobj.dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_tbTestParaMaster");
						for (int b = 0; b < dsSubParam1.Tables[0].Rows.Count; b++)
						{
							tblrowSubReport1 = new HtmlTableRow();
							tblcelSubreport1 = new HtmlTableCell();
							tblcelSubreport1.Align = "left";
							tblcelSubreport1.InnerHtml = HttpUtility.HtmlEncode(Convert.ToString(dsSubParam1.Tables[0].Rows[b]["ParaNm"]));
							tblrowSubReport1.Controls.Add(tblcelSubreport1);
							tblcelSubreport1 = new HtmlTableCell();
							tblcelSubreport1.Align = "center";
							// An empty Unit shows as -- so that the column never collapses.
							if (Convert.ToString(dsSubParam1.Tables[0].Rows[b]["Unit"]) != "")
							{
								tblcelSubreport1.InnerHtml = HttpUtility.HtmlEncode(Convert.ToString(dsSubParam1.Tables[0].Rows[b]["Unit"]));
							}
							else
							{
								tblcelSubreport1.InnerHtml = "--";
							}
							tblrowSubReport1.Controls.Add(tblcelSubreport1);

							dbobj.dbManager.Open();
							dbobj.dbManager.CreateParameters(11);
							dbobj.dbManager.AddParameters(0, "@flag", 11, "Input", 0);
							dbobj.dbManager.AddParameters(1, "@TestID", "0", "Input", 0);
							dbobj.dbManager.AddParameters(2, "@ItemID", Convert.ToInt32(ItemId), "Input", 0);
							dbobj.dbManager.AddParameters(3, "@ParaID", Convert.ToInt32(dsSubParam1.Tables[0].Rows[b]["ParaID"]), "Input", 0);
							dbobj.dbManager.AddParameters(4, "@TestTypeID", testtypeid, "Input", 0);
							dbobj.dbManager.AddParameters(5, "@SampleIterationNo", "0", "Input", 0);
							dbobj.dbManager.AddParameters(6, "@Result", "", "Input", 0);
							dbobj.dbManager.AddParameters(7, "@Remark", "", "Input", 0);
							dbobj.dbManager.AddParameters(8, "@ResultId", 0, "Output", 0);
							dbobj.dbManager.AddParameters(9, "@OutParaID", "inoutparam", "Output", 150);
							dbobj.dbManager.AddParameters(10, "@OutParaTable", "inoutparam", "Output", 150);
							DataSet ds2 = dbobj.dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_tbSampleTestDetails");
							if (ds2.Tables.Count > 0)
							{
								if (ds2.Tables[0].Rows.Count > 0)
								{
									for (int g = 0; g < ds2.Tables[0].Rows.Count; g++)
									{
										// As in BindReport, only results whose ParaID matches the
										// current parameter add a cell.
										if (Convert.ToInt32(dsSubParam1.Tables[0].Rows[b]["ParaID"]) == Convert.ToInt32(ds2.Tables[0].Rows[g]["ParaID"]))
										{
											tblcelSubreport1 = new HtmlTableCell();
											tblcelSubreport1.Align = "center";
											if (Convert.ToString(ds2.Tables[0].Rows[g]["Result"]) != "")
											{
												tblcelSubreport1.InnerHtml = Convert.ToDecimal(ds2.Tables[0].Rows[g]["Result"]).ToString();
											}
											else
											{
												tblcelSubreport1.InnerHtml = "-NA-";
											}
											tblrowSubReport1.Controls.Add(tblcelSubreport1);
										}
										tblSubreport1.Controls.Add(tblrowSubReport1);
										ltcel1.Controls.Add(tblSubreport1);
										tblrowSampleCustom1.Controls.Add(ltcel1);
										tblSampleCustomReport.Controls.Add(tblrowSampleCustom1);
									}
								}
								else
								{
									// With no stored results, -NA- fills all cntreslt columns so
									// the row stays aligned with the header.
									for (int s = 0; s < cntreslt; s++)
									{
										tblcelSubreport1 = new HtmlTableCell();
										tblcelSubreport1.Align = "center";
										tblcelSubreport1.InnerHtml = "-NA-";
										tblrowSubReport1.Controls.Add(tblcelSubreport1);
									}
								}
							}
							tblcelSubreport1 = new HtmlTableCell();
							tblcelSubreport1.Align = "center";
							// Same R/V wording as in BindReport: "min To max", "min Min." or "max
							// Max.", or an empty cell when both limits are missing.
							if (Convert.ToString(dsSubParam1.Tables[0].Rows[b]["MinValue"]) != "" && Convert.ToString(dsSubParam1.Tables[0].Rows[b]["MaxValue"]) != "")
							{
								tblcelSubreport1.InnerHtml = HttpUtility.HtmlEncode(Convert.ToString(dsSubParam1.Tables[0].Rows[b]["MinValue"])) + "   To   " + HttpUtility.HtmlEncode(Convert.ToString(dsSubParam1.Tables[0].Rows[b]["MaxValue"]));
							}
							else if (Convert.ToString(dsSubParam1.Tables[0].Rows[b]["MinValue"]) != "" && Convert.ToString(dsSubParam1.Tables[0].Rows[b]["MaxValue"]) == "")
							{
								tblcelSubreport1.InnerHtml = HttpUtility.HtmlEncode(Convert.ToString(dsSubParam1.Tables[0].Rows[b]["MinValue"])) + " Min.";
							}
							else if (Convert.ToString(dsSubParam1.Tables[0].Rows[b]["MinValue"]) == "" && Convert.ToString(dsSubParam1.Tables[0].Rows[b]["MaxValue"]) != "")
							{
								tblcelSubreport1.InnerHtml = HttpUtility.HtmlEncode(Convert.ToString(dsSubParam1.Tables[0].Rows[b]["MaxValue"])) + " Max.";
							}
							tblrowSubReport1.Controls.Add(tblcelSubreport1);
							tblSubreport1.Controls.Add(tblrowSubReport1);
							ltcel1.Controls.Add(tblSubreport1);
							tblrowSampleCustom1.Controls.Add(ltcel1);
						}
						// The row holding this test's grid is placed after all of its parameter
						// rows, so each test's results appear as one block.
						tblSampleCustomReport.Controls.Add(tblrowSampleCustom1);

						tblrowSampleCustom = new HtmlTableRow();
						tblcelCtficateno = new HtmlTableCell();
						tblcelCtficateno1 = new HtmlTableCell();
						tblcelCtficateno.Align = "left";
						tblcelCtficateno.InnerHtml = "<b>Remark:</b>";
						tblrowSampleCustom.Controls.Add(tblcelCtficateno);
						tblcelCtficateno1.Align = "left";
						// The remark comes from getTestRemark for the same test and type,
						// HTML-encoded.
						tblcelCtficateno1.InnerHtml = "<b>" + HttpUtility.HtmlEncode(getTestRemark(testid, testtypeid)) + "</b>";
						tblcelCtficateno1.ColSpan = 3;
						tblrowSampleCustom.Controls.Add(tblcelCtficateno1);
						tblSampleCustomReport.Controls.Add(tblrowSampleCustom);
					}
				}
				// The signature row goes into the second table, which was added to the div after
				// the header table, so it prints below the tests.
				tblrowSampleCustom = new HtmlTableRow();
				tblcelCtficateno = new HtmlTableCell();
				tblcelCtficateno1 = new HtmlTableCell();
				tblcelCtficateno.Align = "left";
				tblcelCtficateno.InnerHtml = "<b>For EXAMPLE MATERIAL LABS:</b>";
				tblrowSampleCustom.Controls.Add(tblcelCtficateno);
				tblcelCtficateno1.Align = "right";
				tblcelCtficateno1.InnerHtml = "<b>Checked By :</b>";
				tblcelCtficateno1.ColSpan = 3;
				tblrowSampleCustom.Controls.Add(tblcelCtficateno1);
				tblSampleCustomReport1.Controls.Add(tblrowSampleCustom);
				divCustom.Controls.Add(tblSampleCustomReport1);
			}
		}
	}
	/// <summary>
	/// Builds the same per-item layout as BindSampleInternalReport, but the party name and address
	/// and the specification are read from the database. Units come from UnitNm, the connection is
	/// closed after each batch read, and each item ends with a page break.
	/// </summary>
	public void BindSampleCustomReport(int challanID)
	{
		string Custchallanno = "";
		string challnaDate = "";
		string custName = "";
		string speacification = "";
		// The query joins the items, the customer and the specification. The GROUP BY collapses
		// rows sharing the same header values, and only the first group the reader returns is
		// used.
		string Q1 = "select Cust_ChallanNo,REPLACE(CONVERT(VARCHAR(11), ChallanDate, 106), ' ', '-')as  ChallanDate,CustNm,CustAddress,SpecNm" + "  from tbChallanMaster tbch inner join tbChallanItem tbi on tbi.ChallanID=tbch.ChallanID " + " inner join tbCustMaster tbcust on tbch.CustID=tbcust.CustID inner join tbSpecification tbsp on tbi.Specification=tbsp.SpecID where  tbch.challanid=" + challanID;
		Q1 = Q1 + " group by Cust_ChallanNo, ChallanDate ,CustNm,CustAddress,SpecNm";
		dbobj.dbManager.Open();
		dbobj.dbManager.ExecuteReader(CommandType.Text, Q1);
		// If the challan matches no joined rows, the name, number and date stay empty and the
		// specification stays an empty string rather than --.
		if (dbobj.dbManager.DataReader.Read())
		{
			if (Convert.ToString(dbobj.dbManager.DataReader["Cust_Challanno"]) != "")
			{
				Custchallanno = Convert.ToString(dbobj.dbManager.DataReader["Cust_Challanno"]);
			}
			if (Convert.ToString(dbobj.dbManager.DataReader["ChallanDate"]) != "")
			{
				challnaDate = Convert.ToString(dbobj.dbManager.DataReader["ChallanDate"]);
			}
			if (Convert.ToString(dbobj.dbManager.DataReader["CustNm"]) != "")
			{
				custName = Convert.ToString(dbobj.dbManager.DataReader["CustNm"]);
			}
			if (Convert.ToString(dbobj.dbManager.DataReader["CustAddress"]) != "")
			{
				// The address is appended after the name, separated by ", ".
				custName = custName + ", " + Convert.ToString(dbobj.dbManager.DataReader["CustAddress"]);
			}
			// An empty specification name is shown as -- instead of a blank cell.
			if (Convert.ToString(dbobj.dbManager.DataReader["SpecNm"]) != "")
			{
				speacification = Convert.ToString(dbobj.dbManager.DataReader["SpecNm"]);
			}
			else
			{
				speacification = "--";
			}
		}
		// The header has been read, so the connection is closed before the item query opens it
		// again.
		dbobj.dbManager.Close();
		int ItemId = 0;
		string ItemNm = "";
		string ItemDescription = "";
		dbobj.dbManager.Open();
		dbobj.dbManager.CreateParameters(14);
		// Fourteen item parameters with flag 14 and the Status text Tested, which differs from
		// creatTable's empty Status.
		dbobj.dbManager.AddParameters(0, "@flag", 14, "Input", 0);
		dbobj.dbManager.AddParameters(1, "@ItemID", 0, "Input", 0);
		dbobj.dbManager.AddParameters(2, "@ChallanID", challanID, "Input", 0);
		dbobj.dbManager.AddParameters(3, "@ItemNm", "", "Input", 0);
		dbobj.dbManager.AddParameters(4, "@ItemDescription", "", "Input", 0);
		dbobj.dbManager.AddParameters(5, "@Qty", "0", "Input", 0);
		dbobj.dbManager.AddParameters(6, "@Returnable", "0", "Input", 0);
		dbobj.dbManager.AddParameters(7, "@Specification", "", "Input", 0);
		dbobj.dbManager.AddParameters(8, "@Grade", "", "Input", 0);
		dbobj.dbManager.AddParameters(9, "@Status", "Tested", "Input", 0);
		dbobj.dbManager.AddParameters(10, "@SpecimenID", 0, "Input", 0);
		dbobj.dbManager.AddParameters(11, "@ResultId", 0, "Output", 0);
		dbobj.dbManager.AddParameters(12, "@OutParaID", "inoutparam", "Output", 150);
		dbobj.dbManager.AddParameters(13, "@OutParaTable", "inoutparam", "Output", 150);
		DataSet ds = dbobj.dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_tbChallanItem");
		// The item rows are now in the DataSet, so the connection can be closed before the loop
		// runs.
		dbobj.dbManager.Close();
		if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
		{
			for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
			{
				if (Convert.ToString(ds.Tables[0].Rows[i]["ItemID"]) != "")
				{
					ItemId = Convert.ToInt32(ds.Tables[0].Rows[i]["ItemID"]);
				}
				if (Convert.ToString(ds.Tables[0].Rows[i]["ItemNm"]) != "")
				{
					ItemNm = Convert.ToString(ds.Tables[0].Rows[i]["ItemNm"]);
				}
				if (Convert.ToString(ds.Tables[0].Rows[i]["ItemDescription"]) != "")
				{
					ItemDescription = Convert.ToString(ds.Tables[0].Rows[i]["ItemDescription"]);
				}
				else
				{
					// A blank description is shown as --, so the item row never carries an empty
					// description.
					ItemDescription = "--";
				}
				HtmlTable tblSampleCustomReport = new HtmlTable();
				tblSampleCustomReport.Width = "99%";
				tblSampleCustomReport.Style.Add("border-collapse", "collapse");
				tblSampleCustomReport.Border = 1;
				tblSampleCustomReport.CellPadding = 0;
				tblSampleCustomReport.CellSpacing = 0;
				HtmlTableRow tblrowSampleCustom = new HtmlTableRow();
				HtmlTableCell tblcelCtficateno = new HtmlTableCell();
				HtmlTableCell tblcelCtficateno1 = new HtmlTableCell();
				tblcelCtficateno.Align = "left";
				tblcelCtficateno.InnerHtml = "<b>Certificate No:</b>";
				// The label column is fixed at a quarter of the width, and the other rows follow
				// that column layout.
				tblcelCtficateno.Width = "25%";
				tblrowSampleCustom.Controls.Add(tblcelCtficateno);
				tblcelCtficateno1.Align = "left";
				tblcelCtficateno1.InnerHtml = "<b>" + HttpUtility.HtmlEncode(ItemNm) + "</b>";
				tblrowSampleCustom.Controls.Add(tblcelCtficateno1);
				tblSampleCustomReport.Controls.Add(tblrowSampleCustom);
				tblcelCtficateno = new HtmlTableCell();
				tblcelCtficateno1 = new HtmlTableCell();
				tblcelCtficateno.Align = "Center";
				tblcelCtficateno.InnerHtml = "<b>Date:</b>";
				tblrowSampleCustom.Controls.Add(tblcelCtficateno);
				tblcelCtficateno1.Align = "center";
				DateTime d = DateTime.Now;
				tblcelCtficateno1.Style.Add("font-weight", "bold");
				tblcelCtficateno1.InnerHtml = "<b>" + Convert.ToString(d.ToString("dd-MMM-yyyy")) + "</b>";
				tblrowSampleCustom.Controls.Add(tblcelCtficateno1);
				tblSampleCustomReport.Controls.Add(tblrowSampleCustom);

				tblrowSampleCustom = new HtmlTableRow();
				tblcelCtficateno = new HtmlTableCell();
				tblcelCtficateno1 = new HtmlTableCell();
				tblcelCtficateno.Align = "left";
				tblcelCtficateno.InnerHtml = "<b>Party's Name & Add.</b>";
				tblrowSampleCustom.Controls.Add(tblcelCtficateno);
				tblcelCtficateno1.Align = "left";
				// custName may already hold the address appended after the name; the whole text is
				// HTML-encoded.
				tblcelCtficateno1.InnerHtml = "<b>" + HttpUtility.HtmlEncode(custName) + "</b>";
				tblcelCtficateno1.ColSpan = 3;
				tblrowSampleCustom.Controls.Add(tblcelCtficateno1);
				tblSampleCustomReport.Controls.Add(tblrowSampleCustom);

				tblrowSampleCustom = new HtmlTableRow();
				tblcelCtficateno = new HtmlTableCell();
				tblcelCtficateno1 = new HtmlTableCell();
				tblcelCtficateno.Align = "left";
				tblcelCtficateno.InnerHtml = "<b>Challan No:</b>";
				tblrowSampleCustom.Controls.Add(tblcelCtficateno);
				tblcelCtficateno1.Align = "left";
				tblcelCtficateno1.InnerHtml = "<b>" + HttpUtility.HtmlEncode(Custchallanno) + "</b>";
				tblrowSampleCustom.Controls.Add(tblcelCtficateno1);
				tblcelCtficateno = new HtmlTableCell();
				tblcelCtficateno1 = new HtmlTableCell();
				tblcelCtficateno.Align = "left";
				tblcelCtficateno.InnerHtml = "<b>Date:</b>";
				tblrowSampleCustom.Controls.Add(tblcelCtficateno);
				tblcelCtficateno1.Align = "left";
				tblcelCtficateno1.InnerHtml = "<b>" + HttpUtility.HtmlEncode(challnaDate) + "</b>";
				tblrowSampleCustom.Controls.Add(tblcelCtficateno1);
				tblSampleCustomReport.Controls.Add(tblrowSampleCustom);

				tblrowSampleCustom = new HtmlTableRow();
				tblcelCtficateno = new HtmlTableCell();
				tblcelCtficateno1 = new HtmlTableCell();
				tblcelCtficateno.Align = "left";
				tblcelCtficateno.InnerHtml = "<b>Sample Described as :</b>";
				tblrowSampleCustom.Controls.Add(tblcelCtficateno);
				tblcelCtficateno1.Align = "left";
				tblcelCtficateno1.InnerHtml = "<b>" + HttpUtility.HtmlEncode(ItemDescription) + "</b>";
				tblcelCtficateno1.ColSpan = 3;
				tblrowSampleCustom.Controls.Add(tblcelCtficateno1);
				tblSampleCustomReport.Controls.Add(tblrowSampleCustom);

				tblrowSampleCustom = new HtmlTableRow();
				tblcelCtficateno = new HtmlTableCell();
				tblcelCtficateno1 = new HtmlTableCell();
				tblcelCtficateno.Align = "left";
				tblcelCtficateno.InnerHtml = "<b>Specification:</b>";
				tblrowSampleCustom.Controls.Add(tblcelCtficateno);
				tblcelCtficateno1.Align = "left";
				tblcelCtficateno1.InnerHtml = "<b>" + HttpUtility.HtmlEncode(speacification) + "</b>";
				tblcelCtficateno1.ColSpan = 3;
				tblrowSampleCustom.Controls.Add(tblcelCtficateno1);
				tblSampleCustomReport.Controls.Add(tblrowSampleCustom);

				divCustom.Controls.Add(tblSampleCustomReport);
				HtmlTable tblSampleCustomReport1 = new HtmlTable();
				tblSampleCustomReport1.Style.Add("border-collapse", "collapse");
				tblSampleCustomReport1.Width = "99%";
				tblSampleCustomReport1.Border = 1;
				tblSampleCustomReport1.CellPadding = 0;
				tblSampleCustomReport1.CellSpacing = 0;
				HtmlTableRow tblrowSampleCustom1 = new HtmlTableRow();
				HtmlTableCell tblcelCtficateno3 = new HtmlTableCell();
				HtmlTableRow ltrow1 = new HtmlTableRow();
				HtmlTableCell ltcel1 = new HtmlTableCell();
				HtmlTableCell ltcel2 = new HtmlTableCell();
				DataSet dsSub1 = new DataSet();
				int testtypeid = 0;
				int testid = 0;
				dbobj.dbManager.Open();
				dbobj.dbManager.CreateParameters(11);
				// Flag 12 lists the tests for this item; the connection is closed once they have
				// been copied into ds1.
				dbobj.dbManager.AddParameters(0, "@flag", 12, "Input", 0);
				dbobj.dbManager.AddParameters(1, "@TestID", "0", "Input", 0);
				dbobj.dbManager.AddParameters(2, "@ItemID", Convert.ToInt32(ItemId), "Input", 0);
				dbobj.dbManager.AddParameters(3, "@ParaID", "0", "Input", 0);
				dbobj.dbManager.AddParameters(4, "@TestTypeID", "0", "Input", 0);
				dbobj.dbManager.AddParameters(5, "@SampleIterationNo", "0", "Input", 0);
				dbobj.dbManager.AddParameters(6, "@Result", "", "Input", 0);
				dbobj.dbManager.AddParameters(7, "@Remark", "", "Input", 0);
				dbobj.dbManager.AddParameters(8, "@ResultId", 0, "Output", 0);
				dbobj.dbManager.AddParameters(9, "@OutParaID", "inoutparam", "Output", 150);
				dbobj.dbManager.AddParameters(10, "@OutParaTable", "inoutparam", "Output", 150);
				DataSet ds1 = dbobj.dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_tbSampleTestDetails");
				dbobj.dbManager.Close();
				HtmlTableRow tblrowSubReport1 = new HtmlTableRow();
				HtmlTableCell tblcelSubreport1 = new HtmlTableCell();
				HtmlTable tblSubreport1 = new HtmlTable();
				if (ds1.Tables.Count > 0 && ds1.Tables[0].Rows.Count > 0)
				{
					int cntreslt = 0;
					
					for (int k = 0; k < ds1.Tables[0].Rows.Count; k++)
					{
						if (Convert.ToString(ds1.Tables[0].Rows[k]["TestID"]) != "")
						{
							testid = Convert.ToInt32(ds1.Tables[0].Rows[k]["TestID"]);
						}
						if (Convert.ToString(ds1.Tables[0].Rows[k]["TestTypeID"]) != "")
						{
							testtypeid = Convert.ToInt32(ds1.Tables[0].Rows[k]["TestTypeID"]);
						}
						// Sets the number of Result columns; getQuantity opens the connection
						// again itself.
						cntreslt = Convert.ToInt32(getQuantity(ItemId, testtypeid));
						tblrowSampleCustom = new HtmlTableRow();
						tblcelCtficateno = new HtmlTableCell();
						tblcelCtficateno1 = new HtmlTableCell();
						tblcelCtficateno.Align = "left";
						tblcelCtficateno.InnerHtml = "<b>Test Method :</b>";
						tblrowSampleCustom.Controls.Add(tblcelCtficateno);
						tblcelCtficateno1.Align = "left";
						string testmethod = "";
						if (testid != 0 && testtypeid != 0)
						{
							testmethod = getTestMethod(testid, testtypeid);
						}
						tblcelCtficateno1.InnerHtml = "<b> " + HttpUtility.HtmlEncode(testmethod) + "</b>";
						tblcelCtficateno1.ColSpan = 3;
						tblrowSampleCustom.Controls.Add(tblcelCtficateno1);
						tblSampleCustomReport.Controls.Add(tblrowSampleCustom);

						tblrowSubReport1 = new HtmlTableRow();
						tblcelSubreport1 = new HtmlTableCell();
						tblSubreport1 = new HtmlTable();
						tblSubreport1.Style.Add("border-collapse", "collapse");
						tblSubreport1.Border = 1;
						tblSubreport1.Width = "100%";
						tblcelSubreport1.InnerHtml = "<b>Lab Ref : -><br>Elements </b>";
						tblrowSubReport1.Style.Add("background-color", "#B87333");
						tblrowSubReport1.Controls.Add(tblcelSubreport1);
						tblcelSubreport1 = new HtmlTableCell();
						tblcelSubreport1.Align = "center";
						tblcelSubreport1.InnerHtml = "<b>Unit</b>";
						tblrowSubReport1.Controls.Add(tblcelSubreport1);
						tblSubreport1.Controls.Add(tblrowSubReport1);
						for (int l = 1; l <= cntreslt; l++)
						{
							tblcelSubreport1 = new HtmlTableCell();
							tblcelSubreport1.Align = "center";
							tblcelSubreport1.InnerHtml = "<b>Result" + l.ToString() + "</b>";
							tblrowSubReport1.Controls.Add(tblcelSubreport1);
						}
						tblcelSubreport1 = new HtmlTableCell();
						tblcelSubreport1.Align = "center";
						tblcelSubreport1.InnerHtml = "<b>R/V</b>";
						tblrowSubReport1.Controls.Add(tblcelSubreport1);
						tblSubreport1.Controls.Add(tblrowSubReport1);
						tblrowSampleCustom1 = new HtmlTableRow();
						ltcel1 = new HtmlTableCell();
						ltcel1.ColSpan = 4;
						HtmlTableRow tblrowSubReport2 = new HtmlTableRow();
						HtmlTableCell tblcelSubreport2 = new HtmlTableCell();
						tblcelSubreport2.Align = "left";
						tblcelSubreport2.Style.Add("font-weight", "bold");
						tblcelSubreport2.ColSpan = 4;
						tblcelSubreport2.InnerHtml = HttpUtility.HtmlEncode(Convert.ToString(ds1.Tables[0].Rows[k]["TestTypeNm"]));
						tblrowSubReport2.Controls.Add(tblcelSubreport2);
						tblSampleCustomReport.Controls.Add(tblrowSubReport2);

						dbobj.dbManager.Open();
						dbobj.dbManager.CreateParameters(12);
						// Flag 10 fetches the parameter list for the current test type, as in
						// BindSampleInternalReport.
						dbobj.dbManager.AddParameters(0, "@flag", 10, "Input", 0);
						dbobj.dbManager.AddParameters(1, "@ParaID", ItemId, "Input", 0);
						dbobj.dbManager.AddParameters(2, "@ParaNm", "temp", "Input", 0);
						dbobj.dbManager.AddParameters(3, "@ParaNomenclature", "temp", "Input", 0);
						dbobj.dbManager.AddParameters(4, "@ParaDescription", "temp", "Input", 0);
						dbobj.dbManager.AddParameters(5, "@TestTypeID", testtypeid, "Input", 0);
						dbobj.dbManager.AddParameters(6, "@Unit", "", "Input", 0);
						dbobj.dbManager.AddParameters(7, "@ParaDataType", "", "Input", 0);
						dbobj.dbManager.AddParameters(8, "@SetAsDefault", "0", "Input", 0);
						dbobj.dbManager.AddParameters(9, "@ResultId", "inoutparam", "Output", 150);
						dbobj.dbManager.AddParameters(10, "@OutParaID", "inoutparam", "Output", 150);
						dbobj.dbManager.AddParameters(11, "@OutParaTable", "inoutparam", "Output", 150);
						DataSet dsSubParam1 = dbobj.dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_tbTestParaMaster");
						dbobj.dbManager.Close();
						for (int m = 0; m < dsSubParam1.Tables[0].Rows.Count; m++)
						{
							tblrowSubReport1 = new HtmlTableRow();
							tblcelSubreport1 = new HtmlTableCell();
							tblcelSubreport1.Align = "left";
							tblcelSubreport1.InnerHtml = HttpUtility.HtmlEncode(Convert.ToString(dsSubParam1.Tables[0].Rows[m]["ParaNm"]));
							tblrowSubReport1.Controls.Add(tblcelSubreport1);
							tblcelSubreport1 = new HtmlTableCell();
							tblcelSubreport1.Align = "center";
							// This report reads the UnitNm column, where BindSampleInternalReport
							// reads Unit; an empty value shows as --.
							if (Convert.ToString(dsSubParam1.Tables[0].Rows[m]["UnitNm"]) != "")
							{
								tblcelSubreport1.InnerHtml = HttpUtility.HtmlEncode(Convert.ToString(dsSubParam1.Tables[0].Rows[m]["UnitNm"]));
							}
							else
							{
								tblcelSubreport1.InnerHtml = "--";
							}
							tblrowSubReport1.Controls.Add(tblcelSubreport1);

							dbobj.dbManager.Open();
							dbobj.dbManager.CreateParameters(11);
							dbobj.dbManager.AddParameters(0, "@flag", 11, "Input", 0);
							dbobj.dbManager.AddParameters(1, "@TestID", "0", "Input", 0);
							dbobj.dbManager.AddParameters(2, "@ItemID", Convert.ToInt32(ItemId), "Input", 0);
							dbobj.dbManager.AddParameters(3, "@ParaID", Convert.ToInt32(dsSubParam1.Tables[0].Rows[m]["ParaID"]), "Input", 0);
							dbobj.dbManager.AddParameters(4, "@TestTypeID", testtypeid, "Input", 0);
							dbobj.dbManager.AddParameters(5, "@SampleIterationNo", "0", "Input", 0);
							dbobj.dbManager.AddParameters(6, "@Result", "", "Input", 0);
							dbobj.dbManager.AddParameters(7, "@Remark", "", "Input", 0);
							dbobj.dbManager.AddParameters(8, "@ResultId", 0, "Output", 0);
							dbobj.dbManager.AddParameters(9, "@OutParaID", "inoutparam", "Output", 150);
							dbobj.dbManager.AddParameters(10, "@OutParaTable", "inoutparam", "Output", 150);
							DataSet ds2 = dbobj.dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_tbSampleTestDetails");
							if (ds2.Tables.Count > 0)
							{
								if (ds2.Tables[0].Rows.Count > 0)
								{
									for (int n = 0; n < ds2.Tables[0].Rows.Count; n++)
									{
										// Cells are added only for result rows whose ParaID
										// matches the current parameter.
										if (Convert.ToInt32(dsSubParam1.Tables[0].Rows[m]["ParaID"]) == Convert.ToInt32(ds2.Tables[0].Rows[n]["ParaID"]))
										{
											tblcelSubreport1 = new HtmlTableCell();
											tblcelSubreport1.Align = "center";
											if (Convert.ToString(ds2.Tables[0].Rows[n]["Result"]) != "")
											{
												tblcelSubreport1.InnerHtml = Convert.ToDecimal(ds2.Tables[0].Rows[n]["Result"]).ToString();
											}
											else
											{
												tblcelSubreport1.InnerHtml = "-NA-";
											}
											tblrowSubReport1.Controls.Add(tblcelSubreport1);
										}
										tblSubreport1.Controls.Add(tblrowSubReport1);
										ltcel1.Controls.Add(tblSubreport1);
										tblrowSampleCustom1.Controls.Add(ltcel1);
										tblSampleCustomReport.Controls.Add(tblrowSampleCustom1);
									}
								}
								else
								{
									// When there are no stored results, cntreslt cells reading
									// -NA- keep the grid aligned.
									for (int p = 0; p < cntreslt; p++)
									{
										tblcelSubreport1 = new HtmlTableCell();
										tblcelSubreport1.Align = "center";
										tblcelSubreport1.InnerHtml = "-NA-";
										tblrowSubReport1.Controls.Add(tblcelSubreport1);
									}
								}
							}
							tblcelSubreport1 = new HtmlTableCell();
							tblcelSubreport1.Align = "center";
							if (Convert.ToString(dsSubParam1.Tables[0].Rows[m]["MinValue"]) != "" && Convert.ToString(dsSubParam1.Tables[0].Rows[m]["MaxValue"]) != "")
							{
								tblcelSubreport1.InnerHtml = HttpUtility.HtmlEncode(Convert.ToString(dsSubParam1.Tables[0].Rows[m]["MinValue"])) + "   To   " + HttpUtility.HtmlEncode(Convert.ToString(dsSubParam1.Tables[0].Rows[m]["MaxValue"]));
							}
							else if (Convert.ToString(dsSubParam1.Tables[0].Rows[m]["MinValue"]) != "" && Convert.ToString(dsSubParam1.Tables[0].Rows[m]["MaxValue"]) == "")
							{
								tblcelSubreport1.InnerHtml = HttpUtility.HtmlEncode(Convert.ToString(dsSubParam1.Tables[0].Rows[m]["MinValue"])) + " Min.";
							}
							else if (Convert.ToString(dsSubParam1.Tables[0].Rows[m]["MinValue"]) == "" && Convert.ToString(dsSubParam1.Tables[0].Rows[m]["MaxValue"]) != "")
							{
								tblcelSubreport1.InnerHtml = HttpUtility.HtmlEncode(Convert.ToString(dsSubParam1.Tables[0].Rows[m]["MaxValue"])) + " Max.";
							}
							tblrowSubReport1.Controls.Add(tblcelSubreport1);
							tblSubreport1.Controls.Add(tblrowSubReport1);
							ltcel1.Controls.Add(tblSubreport1);
							tblrowSampleCustom1.Controls.Add(ltcel1);
						}
						tblSampleCustomReport.Controls.Add(tblrowSampleCustom1);
						tblrowSampleCustom = new HtmlTableRow();
						tblcelCtficateno = new HtmlTableCell();
						tblcelCtficateno1 = new HtmlTableCell();
						tblcelCtficateno.Align = "left";
						tblcelCtficateno.InnerHtml = "<b>Remark:</b>";
						tblrowSampleCustom.Controls.Add(tblcelCtficateno);
						tblcelCtficateno1.Align = "left";
						// Remark text from getTestRemark, shown bold and HTML-encoded.
						tblcelCtficateno1.InnerHtml = "<b>" + HttpUtility.HtmlEncode(getTestRemark(testid, testtypeid)) + "</b>";
						tblcelCtficateno1.ColSpan = 3;
						tblrowSampleCustom.Controls.Add(tblcelCtficateno1);
						tblSampleCustomReport.Controls.Add(tblrowSampleCustom);
					}
				}
				tblrowSampleCustom = new HtmlTableRow();
				tblcelCtficateno = new HtmlTableCell();
				tblcelCtficateno1 = new HtmlTableCell();
				tblcelCtficateno.Align = "left";
				tblcelCtficateno.InnerHtml = "<b>For EXAMPLE MATERIAL LABS:</b>";
				tblrowSampleCustom.Controls.Add(tblcelCtficateno);
				tblcelCtficateno1.Align = "right";
				tblcelCtficateno1.InnerHtml = "<b>Checked By :</b>";
				tblcelCtficateno1.ColSpan = 3;
				tblrowSampleCustom.Controls.Add(tblcelCtficateno1);
				// The signature row ends the item's second table, which is then added below the
				// header table.
				tblSampleCustomReport1.Controls.Add(tblrowSampleCustom);
				divCustom.Controls.Add(tblSampleCustomReport1);
				// A page-break table follows every item, so each certificate prints starting on
				// its own page.
				tblSampleCustomReport = new HtmlTable();
				tblrowSampleCustom = new HtmlTableRow();
				tblcelCtficateno = new HtmlTableCell();
				tblcelCtficateno.Style.Add("page-break-before", "always");
				tblcelCtficateno.InnerHtml = "</br></br>";
				tblrowSampleCustom.Controls.Add(tblcelCtficateno);
				tblSampleCustomReport.Controls.Add(tblrowSampleCustom);
				divCustom.Controls.Add(tblSampleCustomReport);
			}
		}
	}
	/// <summary>
	/// On postback this runs after Page_Load has refilled the filter fields, so the query uses the
	/// current query-string values.
	/// </summary>
	protected void rdbtninternalReport_CheckedChanged(object sender, EventArgs e)
	{
		InternalReport();
	}

	/// <summary>
	/// Runs after Page_Load on postback, like the internal handler, and builds the custom layout
	/// from the same filter fields.
	/// </summary>
	protected void rdbtnCustomReport_CheckedChanged(object sender, EventArgs e)
	{
		CustomReport();
	}
	
}
