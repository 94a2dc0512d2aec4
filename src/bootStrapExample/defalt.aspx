<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="defalt.aspx.cs" Inherits="BootstrapExample.defalt" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>defalt</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Button ID="btnTop" runat="server" Text="Top" /> <asp:Label ID="lblTop" runat="server" /><br />
        <asp:Button ID="btnBottom" runat="server" Text="Bottom" /> <asp:Label ID="lblBottom" runat="server" /><br />
        <asp:Button ID="btnLeft" runat="server" Text="Left" /> <asp:Label ID="lblLeft" runat="server" /><br />
        <asp:Button ID="btnRight" runat="server" Text="Right" /> <asp:Label ID="lblRight" runat="server" />
    </form>
</body>
</html>
