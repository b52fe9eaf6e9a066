// Stand-in for the ERP behind the bridge service: the figures of bridge-data.json and the ERP
// methods the worksheet functions call, each computed from the rows that match its arguments.
// Arguments are read by position as the functions send them (see FunctionHelperDorlevel in the
// add-in for their names). Common rules: the last argument is the company ("" = the session's
// first), the one before it the project; an empty code, date or type argument matches all; a code
// matches itself and the codes under it ("120" matches "120.001"); currency 0 and warehouse 0 match
// all. Order kind "6" is a customer order, "7" a supplier order.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;

namespace BridgeService;

public record User(int Id, string Username, string Password, bool IsAdmin);
public record Company(string Name, int Number);
public record Account(string Company, string Code, DateTime Date, DateTime Due, string Type, string Project, int Currency, decimal Debit, decimal Credit);
public record Ledger(string Company, string Code, DateTime Date, string Project, decimal Debit, decimal Credit);
/// <summary>A stock movement: a positive quantity comes in, a negative one goes out; Amount is its value.</summary>
public record Stock(string Company, string Code, DateTime Date, int Warehouse, string Type, decimal Qty, decimal Amount);
public record Order(string Company, string Kind, string Account, string Stock, DateTime Date, DateTime Due, string Project, decimal Qty, decimal Delivered, decimal Price);
/// <summary>A note (Sc "S") or cheque ("C"), Kind "M" from a customer, "B" our own; Party is whom it went to.</summary>
public record Note(string Company, string Kind, string Sc, DateTime Due, string Status, string Party, string Project, int Currency, decimal Amount);
public record Rate(DateTime Date, int Currency, string Name, decimal Buy, decimal Sell, decimal EffBuy, decimal EffSell);
public record ErpData(User[] Users, Company[] Companies, Account[] Accounts, Ledger[] Ledger, Stock[] Stock, Order[] Orders, Note[] Notes, Rate[] Rates);
public record Session(User User, string[] Companies, string Platform);

/// <summary>A failure the caller gets as the Result's message.</summary>
public class BridgeError(string message) : Exception(message);

/// <summary>One method call: the session, the data and the arguments by position.</summary>
public class Call(ErpData data, Session session, JsonElement[] args)
{
    public ErpData Data => data;
    public int Count => args.Length;

    public string Str(int i) => args[i].ValueKind switch
    {
        JsonValueKind.String => args[i].GetString().Trim(),
        JsonValueKind.Number => args[i].GetDouble().ToString(CultureInfo.InvariantCulture),
        JsonValueKind.True or JsonValueKind.False => args[i].GetBoolean().ToString(),
        _ => ""
    };

    public int Int(int i) => args[i].ValueKind == JsonValueKind.Number ? (int)args[i].GetDouble() : int.TryParse(Str(i), out var n) ? n : 0;

    /// <summary>A sheet date serial, an ISO date or a dd.MM.yyyy text; empty is no bound.</summary>
    public DateTime? Date(int i)
    {
        if (args[i].ValueKind == JsonValueKind.Number) return DateTime.FromOADate(args[i].GetDouble());
        var text = Str(i);
        if (text == "") return null;
        if (DateTime.TryParseExact(text, new[] { "dd.MM.yyyy", "d.M.yyyy" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date)
            || DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
            return date;
        throw new BridgeError($"{text} is not a date.");
    }

    public string SessionCompany => session.Companies[0];

    /// <summary>The company argument at i, which must be open in the session.</summary>
    public string Company(int i) => Open(Str(i) == "" ? SessionCompany : Str(i));

    /// <summary>A Tiger company number at i.</summary>
    public string CompanyNumber(int i) => Open(data.Companies.FirstOrDefault(c => c.Number == Int(i))?.Name ?? Str(i));

    private string Open(string name) => session.Companies.FirstOrDefault(c => string.Equals(c, name, StringComparison.OrdinalIgnoreCase))
        ?? throw new BridgeError($"Company {name} is not open in this session.");

    public bool Is(string value, int i) => Str(i) == "" || string.Equals(value ?? "", Str(i), StringComparison.OrdinalIgnoreCase);

    public bool Code(string value, int from, int to)
    {
        value ??= "";
        string low = Str(from), high = Str(to);
        return (low == "" || string.Compare(value, low, StringComparison.OrdinalIgnoreCase) >= 0)
            && (high == "" || string.Compare(value, high, StringComparison.OrdinalIgnoreCase) <= 0 || value.StartsWith(high, StringComparison.OrdinalIgnoreCase));
    }

    public bool Between(DateTime value, int from) => !(Date(from) > value) && !(Date(from + 1) < value);

    public bool Number(int value, int i) => Int(i) == 0 || Int(i) == value;
}

public static class Erp
{
    /// <summary>Account movements: code at 0 (to 1 when ranged), dates, due dates two later, currency two after those, types after it when typed.</summary>
    private static IEnumerable<Account> Accounts(Call c, bool ranged, int dates, bool typed)
        => c.Data.Accounts.Where(a => a.Company == c.Company(c.Count - 1) && c.Code(a.Code, 0, ranged ? 1 : 0) && c.Between(a.Date, dates)
            && c.Between(a.Due, dates + 2) && c.Number(a.Currency, dates + 4) && (!typed || c.Code(a.Type, dates + 5, dates + 6)) && c.Is(a.Project, c.Count - 2));

    /// <summary>Stock movements: codes at code..codeTo, dates, types and warehouse.</summary>
    private static decimal Stocks(Call c, int selector, int code, int codeTo, int dates, int types, int warehouse)
    {
        var rows = c.Data.Stock.Where(s => s.Company == c.Company(c.Count - 1) && c.Code(s.Code, code, codeTo) && c.Between(s.Date, dates)
            && (types < 0 || c.Code(s.Type, types, types + 1)) && c.Number(s.Warehouse, warehouse));
        return selector switch
        {
            1 => rows.Where(s => s.Qty > 0).Sum(s => s.Qty),
            2 => rows.Where(s => s.Qty > 0).Sum(s => s.Amount),
            3 => rows.Where(s => s.Qty < 0).Sum(s => -s.Qty),
            4 => rows.Where(s => s.Qty < 0).Sum(s => s.Amount),
            _ => rows.Sum(s => s.Qty)
        };
    }

    /// <summary>Orders of the kind at 0: dates 1-2, accounts 3-4, due dates 5-6, stocks 13-14.</summary>
    private static decimal Orders(Call c, Func<Order, decimal> value)
        => c.Data.Orders.Where(o => o.Kind == c.Str(0) && o.Company == c.Company(c.Count - 1) && c.Between(o.Date, 1) && c.Code(o.Account, 3, 4)
            && c.Between(o.Due, 5) && c.Code(o.Stock, 13, 14) && c.Is(o.Project, c.Count - 2)).Sum(value);

    /// <summary>Notes of a kind and status: due dates 0-1, the party at 2 when asked, then S/C and currency.</summary>
    private static decimal Notes(Call c, string kind, Func<string, bool> status, bool party)
    {
        var sc = party ? 3 : 2;
        return c.Data.Notes.Where(n => n.Kind == kind && status(n.Status) && n.Company == c.Company(c.Count - 1) && c.Between(n.Due, 0)
            && (!party || c.Is(n.Party, 2)) && c.Is(n.Sc, sc) && c.Number(n.Currency, sc + 1) && c.Is(n.Project, c.Count - 2)).Sum(n => n.Amount);
    }

    private static Rate RateOn(Call c) => c.Data.Rates.Where(r => r.Currency == c.Int(1) && r.Date <= c.Date(0)).MaxBy(r => r.Date)
        ?? throw new BridgeError($"No rate of currency {c.Int(1)} on {c.Str(0)}.");

    private static decimal Field(string name, decimal debit, decimal credit) => name.ToUpperInvariant() switch
    {
        "1" or "DEBIT" => debit,
        "2" or "CREDIT" => credit,
        "3" or "BALANCE" => debit - credit,
        _ => throw new BridgeError($"Unknown field {name}.")
    };

    public static readonly Dictionary<string, Func<Call, object>> Methods = new(StringComparer.OrdinalIgnoreCase)
    {
        // CARI_*: customer and supplier accounts.
        ["Ncrbakiye"] = c => Accounts(c, false, 1, false).Sum(a => a.Debit - a.Credit),
        ["Ncrborctut"] = c => Accounts(c, false, 1, true).Sum(a => a.Debit),
        ["Ncralactut"] = c => Accounts(c, false, 1, true).Sum(a => a.Credit),
        ["Ncrtotbakiye"] = c => Accounts(c, true, 5, false).Sum(a => a.Debit - a.Credit),
        ["Ncrtotborctut"] = c => Accounts(c, true, 5, true).Sum(a => a.Debit),
        ["Ncrtotalactut"] = c => Accounts(c, true, 5, true).Sum(a => a.Credit),
        // MUH_BORCTOP / ALACTOP / BAKIYE: 1 debit, 2 credit, 3 balance of the ledger codes 1-2, dates 3-4.
        ["Nmuhtop"] = c => c.Data.Ledger.Where(l => l.Company == c.Company(c.Count - 1) && c.Code(l.Code, 1, 2) && c.Between(l.Date, 3) && c.Is(l.Project, c.Count - 2))
            .Aggregate((Debit: 0m, Credit: 0m), (t, l) => (t.Debit + l.Debit, t.Credit + l.Credit), t => Field(c.Str(0), t.Debit, t.Credit)),
        // STOK_*: 1 in quantity, 2 in amount, 3 out quantity, 4 out amount.
        ["Nstmik"] = c => Stocks(c, c.Int(0), 1, 1, 2, 7, 9),
        ["Nsttot"] = c => Stocks(c, c.Int(0), 1, 2, 9, 14, 16),
        ["Nstbakiye"] = c => Stocks(c, 0, 0, 0, 1, -1, 5),
        // MUSSIP_* / SATSIP_*: ordered, delivered and remaining quantity and amount.
        ["Nsipmik"] = c => Orders(c, o => o.Qty),
        ["Nsiptut"] = c => Orders(c, o => o.Qty * o.Price),
        ["Nsiptesmik"] = c => Orders(c, o => o.Delivered),
        ["Nsiptestut"] = c => Orders(c, o => o.Delivered * o.Price),
        ["Nsipbakmik"] = c => Orders(c, o => o.Qty - o.Delivered),
        ["Nsipbaktut"] = c => Orders(c, o => (o.Qty - o.Delivered) * o.Price),
        // BSENCEK_* / MSENCEK_*: totals of notes and cheques by status.
        ["Nbscodenmemis"] = c => Notes(c, "B", s => s != "paid", false),
        ["Nbsccirotut"] = c => Notes(c, "B", s => s == "endorsed", true),
        ["Nmscportfoytut"] = c => Notes(c, "M", s => s == "portfolio", false),
        ["Nmsctahsiltut"] = c => Notes(c, "M", s => s == "collection", true),
        ["Nmsctemtut"] = c => Notes(c, "M", s => s == "collateral", true),
        ["Nmsccirotut"] = c => Notes(c, "M", s => s == "endorsed", true),
        // DOVIZ_*: the latest rate on or before the date at 0 of the currency at 1; 1 buying, 2 selling, 3/4 effective.
        ["Ndov"] = c => c.Int(2) switch { 1 => RateOn(c).Buy, 2 => RateOn(c).Sell, 3 => RateOn(c).EffBuy, 4 => RateOn(c).EffSell, _ => throw new BridgeError("Unknown rate kind.") },
        ["Ndovisim"] = c => c.Data.Rates.FirstOrDefault(r => r.Currency == c.Int(0))?.Name ?? throw new BridgeError($"Unknown currency {c.Int(0)}."),
        // The add-in asks which company database its session runs on.
        ["NGetDBInstanceID"] = c => c.Data.Companies.First(x => x.Name == c.SessionCompany).Number,
        // Tiger _ORDCALC: company number, client, dates 2-3, stock, order type (1 sales, 2 purchase, 0 both),
        // field (1 ordered, 2 amount, 3 delivered, 4 remaining quantity).
        ["OrdCalc"] = c => c.Data.Orders.Where(o => o.Company == c.CompanyNumber(0) && c.Is(o.Account, 1) && c.Between(o.Date, 2) && c.Is(o.Stock, 4)
                && (c.Int(5) == 0 || o.Kind == (c.Int(5) == 1 ? "6" : "7")))
            .Sum(c.Int(6) switch
            {
                1 => o => o.Qty,
                2 => o => o.Qty * o.Price,
                3 => o => o.Delivered,
                4 => (Func<Order, decimal>)(o => o.Qty - o.Delivered),
                _ => throw new BridgeError($"Unknown field {c.Int(6)}.")
            }),
        // Tiger _CLCALC: company number, clients (comma-separated), dates 2-3, field DEBIT, CREDIT or BALANCE.
        ["ClCalc"] = c => c.Data.Accounts.Where(a => a.Company == c.CompanyNumber(0) && (c.Str(1) == "" || c.Str(1).Split(',').Any(x => x.Trim() == a.Code)) && c.Between(a.Date, 2))
            .Aggregate((Debit: 0m, Credit: 0m), (t, a) => (t.Debit + a.Debit, t.Credit + a.Credit), t => Field(c.Str(4), t.Debit, t.Credit)),
    };
}
