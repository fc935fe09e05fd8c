// Stand-in for the voucher provider's REST API (not the real service), used by the 001 web app's CategoriesController
// (setting VocuherApiUrl = http://<this host>/voucher/). It keeps a small catalogue of categories, brands and
// products, and answers from it:
//   POST get_token (a form of one pair, user name = password)  -> {"token":"{...}"}, the token made from the pair
//   GET  get_category_list, get_brand_list, get_product_list,
//        get_relation/brand_product, get_relation/category_product -> {"data":[...]}, with "Bearer <token>"
//   POST voucher_request (a voucher line of an order as JSON, the token as Authorization) -> the vouchers issued
// A missing or unknown token gets 401. POST _catalogue adds a product (with its brand and category, made when new),
// so a run can put its own data in. The orders pushed are kept: GET /_sent/voucher.
using System.Collections.Concurrent;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace StandIns;

public class VoucherProvider : IStandIn
{
    public record Product(int id, string external_product_id, string? external_parent_product_id, string name, string brandName,
        string category, string price, string source);

    private readonly object _lock = new();
    private readonly List<(int id, string name)> _categories = [];
    private readonly List<(int id, string name)> _brands = [];
    private readonly List<Product> _products = [];
    private readonly ConcurrentDictionary<string, string> _tokens = new();
    private int _requests;

    public string Name => "voucher";

    public VoucherProvider()
    {
        Add(new Product(0, "VC-1001", null, "City Mart gift card", "City Mart", "Shopping", "500", "1"));
        Add(new Product(0, "VC-1002", "VC-1001", "City Mart gift card 1000", "City Mart", "Shopping", "1000", "1"));
        Add(new Product(0, "VC-2001", null, "Bean Cafe voucher", "Bean Cafe", "Food and Dining", "250", "2"));
    }

    private static int IdOf(List<(int id, string name)> list, string name)
    {
        foreach (var item in list)
            if (item.name == name) return item.id;
        list.Add((list.Count + 1, name));
        return list.Count;
    }

    private Product Add(Product product)
    {
        lock (_lock)
        {
            IdOf(_categories, product.category);
            IdOf(_brands, product.brandName);
            product = product with { id = 101 + _products.Count };
            _products.Add(product);
            return product;
        }
    }

    private static string Stamp(int id) => new DateTime(2024, 1, 1).AddDays(id).ToString("yyyy-MM-dd HH:mm:ss");

    public void Map(WebApplication app, Recorder recorder)
    {
        // One route for all operations, so that an address with a doubled slash (voucher//get_token) reaches them too.
        app.Map("/voucher/{**operation}", async (HttpRequest request, string operation) =>
        {
            operation = operation.Trim('/');
            if (operation == "get_token" && HttpMethods.IsPost(request.Method))
            {
                var form = request.HasFormContentType ? await request.ReadFormAsync() : null;
                if (form == null || form.Count != 1)
                    return Results.BadRequest(new { status = "failed", message = "one user name and password expected" });
                var pair = form.First();
                var token = Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(pair.Key + ":" + pair.Value))).ToLowerInvariant();
                _tokens[token] = pair.Key;
                return Results.Json(new { token = "{" + token + "}" });
            }
            var authorization = request.Headers.Authorization.ToString();
            if (operation != "_catalogue" && !_tokens.ContainsKey(authorization.StartsWith("Bearer ") ? authorization[7..] : authorization))
                return Results.Json(new { status = "failed", message = "invalid token" }, statusCode: 401);
            var body = HttpMethods.IsPost(request.Method) ? JsonNode.Parse(await new StreamReader(request.Body).ReadToEndAsync()) : null;
            lock (_lock)
            {
                switch (operation)
                {
                    case "get_category_list":
                        return Results.Json(new
                        {
                            data = _categories.Select(c => new
                            {
                                c.id, external_id = 500 + c.id, parent_external_id = (int?)null, c.name,
                                url = "/category/" + c.id, description = "Vouchers for " + c.name, source = "1"
                            })
                        });
                    case "get_brand_list":
                        return Results.Json(new { data = _brands.Select(b => new { b.id, brand_name = b.name, type = "brand", created = Stamp(b.id), parent_id = 0 }) });
                    case "get_relation/brand_product":
                        return Results.Json(new { data = _products.Select(p => new { p.id, brand_id = IdOf(_brands, p.brandName).ToString(), product_id = p.id.ToString(), created = Stamp(p.id) }) });
                    case "get_relation/category_product":
                        return Results.Json(new { data = _products.Select(p => new { p.id, category_id = IdOf(_categories, p.category).ToString(), product_id = p.id.ToString(), created = Stamp(p.id) }) });
                    case "get_product_list":
                        return Results.Json(new
                        {
                            data = _products.Select(p => new
                            {
                                p.id, p.external_product_id, p.external_parent_product_id, p.category, sku = "SKU-" + p.id, p.name,
                                description = p.name + " from " + p.brandName, type = "digital", p.brandName, currency_code = "INR",
                                currency_numericCode = "356", minPrice = p.price, maxPrice = p.price, p.price, discount = "0", status = "active",
                                p.source, createdAt = Stamp(p.id), updatedAt = Stamp(p.id)
                            })
                        });
                    case "voucher_request" when HttpMethods.IsPost(request.Method):
                        var line = body!.AsObject();
                        recorder.Keep(Name, line);
                        var product = _products.FirstOrDefault(p => p.id.ToString() == (string?)line["product_id"]);
                        if (product == null || !int.TryParse((string?)line["quantity"], out var quantity) || quantity < 1)
                            return Results.BadRequest(new { status = "failed", message = "unknown product or quantity" });
                        var number = ++_requests;
                        return Results.Json(new
                        {
                            status = "success", request_id = number, product_id = product.id, product.name,
                            vouchers = Enumerable.Range(1, quantity).Select(i => new { code = $"{product.external_product_id}-{number:D4}-{i:D2}", denomination = product.price })
                        });
                    case "_catalogue" when HttpMethods.IsPost(request.Method):
                        return Results.Json(Add(body.Deserialize<Product>()!));
                    default:
                        return Results.NotFound();
                }
            }
        });
    }
}
