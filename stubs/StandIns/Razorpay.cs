// Stand-in for the Razorpay payment gateway's REST API (a billing service: not the real one), which the Razorpay SDK
// stand-in (stubs/Razorpay) in the 001 web app calls under /razorpay/v1/: orders (create, fetch) and payments (fetch,
// list since a time, capture), kept in memory. Payments are made only by a test's own calls, which stand for the
// customer at the checkout: POST /razorpay/_test/payments ({order_id, method, notes}) makes an unpaid payment (status
// created) of the order's amount, and POST /razorpay/_test/payments/{id}/{authorized|failed} marks it paid or failed.
// Capture takes an authorized payment of its whole amount and marks its order paid.
using System.Collections.Concurrent;
using System.Text.Json.Nodes;

namespace StandIns;

public class Razorpay : IStandIn
{
    private readonly ConcurrentDictionary<string, JsonObject> _orders = new(), _payments = new();

    public string Name => "razorpay";

    private static string NewId(string prefix) => prefix + Guid.NewGuid().ToString("N")[..14];

    private static long Now => DateTimeOffset.UtcNow.ToUnixTimeSeconds();

    private static IResult Error(string description, int status = 400) =>
        Results.Json(new { error = new { code = "BAD_REQUEST_ERROR", description } }, statusCode: status);

    private static IResult Found(ConcurrentDictionary<string, JsonObject> store, string id) =>
        store.TryGetValue(id, out var entity) ? Results.Json(entity) : Error("The id provided does not exist");

    public void Map(WebApplication app, Recorder recorder)
    {
        async Task<JsonObject> Body(HttpRequest request)
        {
            var body = (await JsonNode.ParseAsync(request.Body))?.AsObject() ?? [];
            recorder.Keep(Name, new { method = request.Method, path = request.Path.Value, body });
            return body;
        }

        app.MapPost("/razorpay/v1/orders", async (HttpRequest request) =>
        {
            var body = await Body(request);
            var amount = (long)(body["amount"]?.GetValue<decimal>() ?? 0);
            if (amount < 100) return Error("The amount must be atleast INR 1.00");
            // A missing currency becomes INR here, while the real Razorpay Orders API rejects an
            // order created without a currency.
            var order = new JsonObject
            {
                ["id"] = NewId("order_"), ["entity"] = "order", ["amount"] = amount, ["amount_paid"] = 0, ["amount_due"] = amount,
                ["currency"] = body["currency"]?.DeepClone() ?? "INR", ["receipt"] = body["receipt"]?.DeepClone(),
                ["status"] = "created", ["attempts"] = 0, ["notes"] = body["notes"]?.DeepClone() ?? new JsonArray(), ["created_at"] = Now
            };
            _orders[(string)order["id"]!] = order;
            return Results.Json(order);
        });
        app.MapGet("/razorpay/v1/orders/{id}", (HttpRequest request, string id) =>
        {
            recorder.Keep(Name, new { method = request.Method, path = request.Path.Value });
            return Found(_orders, id);
        });
        app.MapGet("/razorpay/v1/payments/{id}", (HttpRequest request, string id) =>
        {
            recorder.Keep(Name, new { method = request.Method, path = request.Path.Value });
            return Found(_payments, id);
        });
        // count is not capped here, while the real payments list allows at most 100 items per
        // request.
        app.MapGet("/razorpay/v1/payments", (HttpRequest request, long? from, int? count, int? skip) =>
        {
            recorder.Keep(Name, new { method = request.Method, path = request.Path.Value, from, count, skip });
            var items = _payments.Values.Where(p => (long)p["created_at"]! >= (from ?? 0))
                .OrderBy(p => (long)p["created_at"]!).ThenBy(p => (string)p["id"]!)
                .Skip(skip ?? 0).Take(count ?? 10).Select(p => (JsonNode)p.DeepClone()).ToArray();
            return Results.Json(new JsonObject { ["entity"] = "collection", ["count"] = items.Length, ["items"] = new JsonArray(items) });
        });
        // Only the amount in the body is checked here, while the real capture call also requires
        // the currency.
        app.MapPost("/razorpay/v1/payments/{id}/capture", async (HttpRequest request, string id) =>
        {
            var body = await Body(request);
            if (!_payments.TryGetValue(id, out var payment)) return Error("The id provided does not exist");
            if ((string)payment["status"]! != "authorized") return Error("Only payments which have been authorized can be captured");
            if (body["amount"]?.GetValue<decimal>() != (long)payment["amount"]!) return Error("Capture amount must be equal to the amount authorized");
            payment["status"] = "captured";
            payment["captured"] = true;
            var order = _orders[(string)payment["order_id"]!];
            order["status"] = "paid";
            order["amount_paid"] = order["amount"]!.DeepClone();
            order["amount_due"] = 0;
            return Results.Json(payment);
        });

        app.MapPost("/razorpay/_test/payments", async (HttpRequest request) =>
        {
            var body = await Body(request);
            if (!_orders.TryGetValue((string?)body["order_id"] ?? "", out var order)) return Error("The id provided does not exist");
            var method = (string?)body["method"] ?? "card";
            var payment = new JsonObject
            {
                ["id"] = NewId("pay_"), ["entity"] = "payment", ["amount"] = order["amount"]!.DeepClone(),
                ["currency"] = order["currency"]!.DeepClone(), ["status"] = "created", ["order_id"] = order["id"]!.DeepClone(),
                ["method"] = method, ["captured"] = false, ["error_code"] = null, ["notes"] = body["notes"]?.DeepClone() ?? new JsonArray(),
                ["created_at"] = Now
            };
            var reference = Random.Shared.NextInt64(100_000_000_000, 999_999_999_999).ToString();
            switch (method)
            {
                case "card": payment["card_id"] = NewId("card_"); break;
                case "netbanking": payment["bank"] = (string?)body["bank"] ?? "HDFC"; payment["acquirer_data"] = new JsonObject { ["bank_transaction_id"] = reference }; break;
                case "wallet": payment["wallet"] = (string?)body["wallet"] ?? "paytm"; break;
                case "upi": payment["acquirer_data"] = new JsonObject { ["rrn"] = reference, ["upi_transaction_id"] = reference }; break;
            }
            order["status"] = "attempted";
            order["attempts"] = (int)order["attempts"]! + 1;
            _payments[(string)payment["id"]!] = payment;
            return Results.Json(payment);
        });
        app.MapPost("/razorpay/_test/payments/{id}/{status}", (HttpRequest request, string id, string status) =>
        {
            recorder.Keep(Name, new { method = request.Method, path = request.Path.Value });
            if (!_payments.TryGetValue(id, out var payment)) return Error("The id provided does not exist");
            if (status is not ("authorized" or "failed") || (string)payment["status"]! != "created") return Error("The payment can't be marked " + status);
            payment["status"] = status;
            if (status == "failed") payment["error_code"] = "BAD_REQUEST_ERROR";
            return Results.Json(payment);
        });
    }
}
