<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PaymentRequest.aspx.cs" Inherits="PelviLin.WebAPI.Form.Payment.PaymentRequest" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Payment</title>
</head>
<body>
    <form id="form1" runat="server">
        <div id="razorpay" runat="server" visible="false">
            <input type="hidden" name="key" value="<%= RazorpayKey %>" />
            <input type="hidden" name="order_id" value="<%= orderId %>" />
            <input type="hidden" name="amount" value="<%= Amount %>" />
            <input type="hidden" name="callback_url" value="<%= ReturnDIYURL %>" />
        </div>
    </form>
</body>
</html>
