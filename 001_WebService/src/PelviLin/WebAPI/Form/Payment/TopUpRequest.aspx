<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TopUpRequest.aspx.cs" Inherits="PelviLin.WebAPI.Form.Payment.TopUpRequest" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Wallet top-up</title>
</head>
<body>
    <form id="form1" runat="server">
        <div id="razorpay" runat="server" visible="false">
            <input type="hidden" name="key" value="<%= RazorpayKey %>" />
            <input type="hidden" name="order_id" value="<%= orderId %>" />
            <input type="hidden" name="amount" value="<%= Amount %>" />
            <input type="hidden" name="callback_url" value="<%= ReturnWalletURL %>" />
        </div>
    </form>
</body>
</html>
