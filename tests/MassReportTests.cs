/*
 * Tests the mass report page against the seeded challans, using the shared SiteHost fixture to
 * fetch it with query filters and to switch its report radio buttons. A plain Get shows the
 * internal sheet. Choose takes the url and the html just fetched, so the certificate view, and the
 * return to the sheet, are always reached from a page that is already loaded. Most checks run on
 * the flattened Text of a page. Markup that Text would lose, such as the no-record span, the print
 * button and the spacing inside ranges, is checked against the raw html.
 */
using Xunit;
using static SiteHost;

/// <summary>
/// The mass report page through the host that start.sh starts. Seed: challan CH-101 of Contoso
/// Forgings (10-Mar-2026 14:30) with tested item S-1001 and received item S-1002, and challan CH-202
/// of Fabrikam Castings (12-Mar-2026) with tested item S-2001. The internal sheet shows no item name,
/// so its challans are told apart by their Carbon results.
/// </summary>
public class MassReportTests : IClassFixture<SiteHost>
{
	/// <summary>
	/// Two results and then the limit. CH-202's row has a single result before its limit, so
	/// neither constant can match the other challan's sheet.
	/// </summary>
	private const string Challan1Sheet = "Carbon 0.021 0.023 0.03 Max.";

	private const string Challan2Sheet = "Carbon 0.025 0.03 Max.";

	/// <summary>
	/// Raw markup, so it is only ever compared with html and never with Text.
	/// </summary>
	private const string NoRecord = "<span id=\"lblMsg\">No record found.</span>";

	private readonly SiteHost host;

	public MassReportTests(SiteHost host)
	{
		this.host = host;
	}

	[Fact]
	public async Task FirstLoadPrintsTheInternalSheet()
	{
		string html = await host.Get(host.Url(sampleNo: "S-1001"));
		string text = Text(html);
		// The sheet's date is the day of the request, in dd-MMM-yyyy, not the challan's date.
		Assert.Contains("Date : " + DateTime.Now.ToString("dd-MMM-yyyy"), text);
		Assert.Contains("Test Method ASTM E1086 spark emission", text);
		Assert.Contains("Lab Ref : -> Elements Result1 Result2 R/V", text);
		Assert.Contains(Challan1Sheet, text);
		Assert.Contains("Chromium 17.2 17.4 16.5 To 18.5", text);
		// Results that are absent print as -NA- in both columns, while the limit still prints.
		Assert.Contains("Nickel -NA- -NA- 10 Min.", text);
		Assert.Contains("Testing Personnel: R. Sharma", text);
		// On a first load only the sheet is shown, and there is no certificate block.
		Assert.DoesNotContain("Certificate No:", text);
		Assert.DoesNotContain(NoRecord, html);
		// Returning false from the onclick stops the button's own postback, so it only prints.
		Assert.Contains("onclick=\"window.print(); return false;\"", html);
	}

	[Fact]
	public async Task ChoosingTheCustomReportPrintsTheCertificates()
	{
		string url = host.Url();
		string text = Text(await host.Choose(url, await host.Get(url), "rdbtnCustomReport"));
		// The certificate is numbered by the item's sample name and dated today, while the challan
		// line below carries the challan's own date.
		Assert.Contains("Certificate No: S-1001 Date: " + DateTime.Now.ToString("dd-MMM-yyyy"), text);
		Assert.Contains("Party's Name & Add. Contoso Forgings, Plot 34, Industrial Estate, Example City", text);
		Assert.Contains("Challan No: CH-101 Date: 10-Mar-2026", text);
		Assert.Contains("Sample Described as : Rod Sample H.No.FS-9007", text);
		Assert.Contains("Specification: EN-10222-5 Gr.1.4404", text);
		Assert.Contains("Test Method : ASTM E1086 spark emission Chemical Analysis Lab Ref : -> Elements Unit Result1 Result2 R/V", text);
		Assert.Contains("Carbon wt% 0.021 0.023 0.03 Max.", text);
		// The unit column shows -- for Nickel, where Carbon shows wt%.
		Assert.Contains("Nickel -- -NA- -NA- 10 Min.", text);
		Assert.Contains("Remark: Conforms to specification For EXAMPLE MATERIAL LABS: Checked By :", text);
		Assert.Contains("Certificate No: S-2001", text);
		Assert.Contains("Party's Name & Add. Fabrikam Castings, Unit 7, Foundry Road", text);
		// CH-202 has no sample description, which prints as -- with no space left empty.
		Assert.Contains("Challan No: CH-202 Date: 12-Mar-2026 Sample Described as : -- Specification", text);
		Assert.Contains("Remark: Satisfactory", text);
		// The personnel line belongs to the sheet only.
		Assert.DoesNotContain("Testing Personnel", text);
	}

	[Fact]
	public async Task ChoosingTheInternalReportAgainPrintsTheSheetAgain()
	{
		string url = host.Url();
		string custom = await host.Choose(url, await host.Get(url), "rdbtnCustomReport");
		// The url has no filters, so switching back lists both challans again.
		string text = Text(await host.Choose(url, custom, "rdbtninternalReport"));
		Assert.Contains(Challan1Sheet, text);
		Assert.Contains(Challan2Sheet, text);
		Assert.Contains("Testing Personnel: R. Sharma", text);
		Assert.DoesNotContain("Certificate No:", text);
	}

	[Fact]
	public async Task NoMatchingChallanShowsTheMessageAndNoSheet()
	{
		string html = await host.Get(host.Url(sampleNo: "S-9999"));
		Assert.Contains(NoRecord, html);
		// Checked on raw html: no part of the sheet is rendered at all, not merely left empty.
		Assert.DoesNotContain("Test Method", html);
	}

	[Fact]
	public async Task DateFiltersKeepWholeDays()
	{
		// A single day in both bounds still keeps CH-101, which is logged at 14:30, so the to date
		// covers the whole day. From 11-Mar then drops the 10-Mar challan but keeps 12-Mar, and to
		// 10-Mar alone does the reverse.
		string url = host.Url(fromDate: "10-Mar-2026", toDate: "10-Mar-2026");
		string sheet = await host.Get(url);
		string both = Text(sheet);
		Assert.Contains(Challan1Sheet, both);
		Assert.DoesNotContain(Challan2Sheet, both);
		string certificates = Text(await host.Choose(url, sheet, "rdbtnCustomReport"));
		Assert.Contains("Certificate No: S-1001", certificates);
		Assert.DoesNotContain("S-2001", certificates);
		string fromOnly = Text(await host.Get(host.Url(fromDate: "11-Mar-2026")));
		Assert.DoesNotContain(Challan1Sheet, fromOnly);
		Assert.Contains(Challan2Sheet, fromOnly);
		string toOnly = Text(await host.Get(host.Url(toDate: "10-Mar-2026")));
		Assert.Contains(Challan1Sheet, toOnly);
		Assert.DoesNotContain(Challan2Sheet, toOnly);
	}

	[Fact]
	public async Task CustomerAndSampleFilters()
	{
		// Customer id 2 keeps only Fabrikam's challan, CH-202.
		string customer = Text(await host.Get(host.Url(custId: "2")));
		Assert.DoesNotContain(Challan1Sheet, customer);
		Assert.Contains(Challan2Sheet, customer);
		// The sheet matches the sample name exactly, the certificates match a part of it.
		string url = host.Url(sampleNo: "S-100");
		string partOnSheet = await host.Get(url);
		Assert.Contains(NoRecord, partOnSheet);
		string partOnCertificates = Text(await host.Choose(url, partOnSheet, "rdbtnCustomReport"));
		Assert.Contains("Certificate No: S-1001", partOnCertificates);
		Assert.DoesNotContain("S-2001", partOnCertificates);
		// A part of the customer name is enough on the certificates: "Fabrik" finds Fabrikam
		// Castings.
		url = host.Url(custNm: "Fabrik");
		string name = Text(await host.Choose(url, await host.Get(url), "rdbtnCustomReport"));
		Assert.Contains("Certificate No: S-2001", name);
		Assert.DoesNotContain("S-1001", name);
	}

	[Fact]
	public async Task StatusFilterAndUntestedItems()
	{
		// CH-101 matches through its received item, and its sheet still lists the tested item alone.
		string received = Text(await host.Get(host.Url(status: "Received")));
		Assert.Contains(Challan1Sheet, received);
		Assert.DoesNotContain(Challan2Sheet, received);
		string url = host.Url(status: "All");
		string all = await host.Get(url);
		Assert.Contains(Challan1Sheet, Text(all));
		Assert.Contains(Challan2Sheet, Text(all));
		string certificates = Text(await host.Choose(url, all, "rdbtnCustomReport"));
		Assert.Contains("Certificate No: S-1001", certificates);
		// S-1002 is only received and not tested, so even with status All it gets no certificate.
		Assert.DoesNotContain("S-1002", certificates);
	}

	[Fact]
	public async Task NullAndEmptyMeanNoFilter()
	{
		// Every filter is given the literal text "null", which the page must treat as no filter.
		// An empty status is checked the same way below.
		string url = host.Url("null", "null", "null", "null", "null", "null");
		string html = await host.Get(url);
		Assert.Contains(Challan1Sheet, Text(html));
		Assert.Contains(Challan2Sheet, Text(html));
		string certificates = Text(await host.Choose(url, html, "rdbtnCustomReport"));
		Assert.Contains("Certificate No: S-1001", certificates);
		Assert.Contains("Certificate No: S-2001", certificates);
		string empty = Text(await host.Get(host.Url(status: "")));
		Assert.Contains(Challan1Sheet, empty);
		Assert.Contains(Challan2Sheet, empty);
	}

	[Fact]
	public async Task RangeFormsOnTheSheetAndTheCertificates()
	{
		string url = host.Url(sampleNo: "S-1001");
		string sheet = await host.Get(url);
		string certificates = await host.Choose(url, sheet, "rdbtnCustomReport");
		foreach (string html in new[] { sheet, certificates })
		{
			// Raw html keeps the three spaces on each side of To, which Text collapses, as in
			// "16.5 To 18.5" on the sheet test.
			Assert.Contains(">16.5   To   18.5</td>", html);
			Assert.Contains(">10 Min.</td>", html);
			Assert.Contains(">0.03 Max.</td>", html);
		}
	}
}
