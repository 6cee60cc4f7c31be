<%@ Page Language="C#" AutoEventWireup="true" Inherits="MasterForms_MassReport" %>
<!DOCTYPE html>
<html>
<head>
    <title>Mass Report</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:RadioButton ID="rdbtninternalReport" runat="server" GroupName="Report" Text="Internal" Checked="true" AutoPostBack="true" OnCheckedChanged="rdbtninternalReport_CheckedChanged" />
        <asp:RadioButton ID="rdbtnCustomReport" runat="server" GroupName="Report" Text="Custom" AutoPostBack="true" OnCheckedChanged="rdbtnCustomReport_CheckedChanged" />
        <asp:Button ID="btnPrint" runat="server" Text="Print" OnClientClick="window.print(); return false;" />
        <asp:Label ID="lblMsg" runat="server" Text="No record found." />
        <div id="divCustom" runat="server"></div>
    </form>
</body>
</html>
