// Stand-in for the game server's logic: the users kept in memory and the answer of each endpoint
// that the scripts call through MyBehaviour.Connect. Every answer is computed from the form fields
// and this state. Field names and shapes follow what the client reads (see MyBehaviour.connectResult).
using Microsoft.AspNetCore.Http;

namespace GameServer;

public class Item { public string Type; public int Id; public int Value; }

public class User
{
    public int Id;
    public string Uuid, Name = "", Country = "", Award = "", TransferCode;
    public int Exp, Point, Money, Session, AxPower, SwordPower, LancePower, HalfTickets;
    public int WeekExp, WeekKey, OnigiriBest;
    public long LastLogin, TresureTime;
    public List<Item> Items = new List<Item>();
}

public class Game
{
    public const int ErrUser = 1, ErrRequest = 2;
    public const int OnigiriMission = 9999999;
    public const int DropChance = 20;   // percent of the other clears that find a drop
    // The clock in unix seconds; a test may replace it.
    public Func<long> Clock = () => DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    public Random Rng = new Random();
    public readonly List<User> Users = new List<User>();

    // Dresses of each gacha (1 axe, 2 sword, 3 lance): the dress→type table of MyBehaviour.GetDressType.
    static readonly int[][] GachaDresses = { null, new[] { 1, 2, 3, 4 }, new[] { 5, 6, 7 }, new[] { 8, 9, 11 } };
    // Awards (MASTER.AWARD): prize type, prize id, prize count.
    static readonly (string type, int id, int num)[] Awards = {
        ("ticket", 2, 1), ("ticket", 2, 1), ("ticket", 1, 1), ("power", 0, 1), ("ticket", 1, 2), ("power", 1, 1),
        ("ticket", 1, 4), ("ticket", 1, 6), ("power", 2, 1), ("ticket", 1, 8), ("ticket", 1, 10), ("ticket", 1, 12) };
    // Login-bonus reward by icon index (index % 7); id 0 with type "dress" means a random dress.
    static readonly (string type, int id, int value)[] Bonus = {
        ("ticket", 1, 1), ("ticket", 1, 1), ("ticket", 1, 2), ("summon", 0, 1), ("ticket", 1, 2), ("ticket", 1, 3), ("dress", 0, 1) };

    static int Int(IFormCollection f, string key, int def = 0) =>
        int.TryParse(f[key].FirstOrDefault(), out var v) ? v : def;
    static string Str(IFormCollection f, string key) => f[key].FirstOrDefault() ?? "";
    static Dictionary<string, object> Error(int code) => new() { ["error_code"] = code };

    // The client's date rule (MyBehaviour.FromUnixTime, Title.connectResult): month*100+day.
    public static int Mmdd(long unix)
    {
        if (unix <= 0) return 0;   // never logged in
        var d = new DateTime(1970, 1, 1, 9, 0, 0, DateTimeKind.Local).AddSeconds(unix);
        return d.Month * 100 + d.Day;
    }
    static int Week(long unix)
    {
        var d = DateTime.UnixEpoch.AddSeconds(unix);
        return System.Globalization.ISOWeek.GetYear(d) * 100 + System.Globalization.ISOWeek.GetWeekOfYear(d);
    }

    public User Find(IFormCollection f) => Users.FirstOrDefault(u => u.Id == Int(f, "user_id", -1));

    public static int Count(User u, string type, int id) => u.Items.FirstOrDefault(i => i.Type == type && i.Id == id)?.Value ?? 0;
    public static void AddItem(User u, string type, int id, int delta)
    {
        var it = u.Items.FirstOrDefault(i => i.Type == type && i.Id == id);
        if (it == null) u.Items.Add(it = new Item { Type = type, Id = id });
        it.Value = Math.Max(0, it.Value + delta);
        if (it.Value == 0) u.Items.Remove(it);
    }

    static Dictionary<string, object> UserJson(User u, long lastLogin) => new()
    {
        ["user_id"] = u.Id.ToString(), ["user_name"] = u.Name, ["exp"] = u.Exp.ToString(),
        ["game_point"] = u.Point.ToString(), ["game_money"] = u.Money.ToString(),
        ["last_login_date"] = Mmdd(lastLogin).ToString("D4"), ["tresure_unixtime"] = u.TresureTime.ToString(),
        ["session"] = u.Session.ToString(), ["ax_power"] = u.AxPower.ToString(),
        ["sword_power"] = u.SwordPower.ToString(), ["lance_power"] = u.LancePower.ToString(),
    };
    static List<Dictionary<string, object>> ItemsJson(User u) => u.Items.Select(i => new Dictionary<string, object>
        { ["item_type"] = i.Type, ["item_id"] = i.Id.ToString(), ["item_value"] = i.Value.ToString() }).ToList();

    Dictionary<string, object> Answer(User u, bool items = true, Dictionary<string, object> more = null)
    {
        var r = new Dictionary<string, object> { ["User"] = UserJson(u, u.LastLogin) };
        if (items) r["UserItemList"] = ItemsJson(u);
        foreach (var kv in more ?? new()) r[kv.Key] = kv.Value;
        return r;
    }

    // Login/login (uuid, name, country, award?, version)
    public Dictionary<string, object> Login(IFormCollection f)
    {
        var uuid = Str(f, "uuid");
        if (uuid == "") return Error(ErrUser);
        var u = Users.FirstOrDefault(x => x.Uuid == uuid);
        if (u == null)
        {   // A new player: three tickets, some gold and the beginner's dress.
            u = new User { Id = Users.Count + 1, Uuid = uuid, Money = 3, Point = 500 };
            AddItem(u, "dress", 1, 1);
            Users.Add(u);
        }
        if (f.ContainsKey("name")) u.Name = Str(f, "name");
        if (f.ContainsKey("country")) u.Country = Str(f, "country");
        if (f.ContainsKey("award")) u.Award = Str(f, "award");
        long now = Clock(), last = u.LastLogin;
        u.LastLogin = now;
        return new() { ["User"] = UserJson(u, last), ["UserItemList"] = ItemsJson(u), ["server_time"] = now.ToString() };
    }

    // UserTransfer/get (user_id)
    public Dictionary<string, object> TransferGet(User u)
    {
        while (u.TransferCode == null)
        {
            var code = new string(Enumerable.Range(0, 8).Select(_ => "ABCDEFGHJKLMNPQRSTUVWXYZ23456789"[Rng.Next(32)]).ToArray());
            if (!Users.Any(x => x.TransferCode == code)) u.TransferCode = code;
        }
        return new() { ["UserTransferList"] = new[] { new Dictionary<string, object> { ["transfer_code"] = u.TransferCode } } };
    }

    // UserTransfer/trans (uuid, user_id, transfer_code): the code is the credential, user_id is not checked.
    public Dictionary<string, object> TransferTrans(IFormCollection f)
    {
        var code = Str(f, "transfer_code").Trim();
        var owner = Users.FirstOrDefault(x => x.TransferCode != null && string.Equals(x.TransferCode, code, StringComparison.OrdinalIgnoreCase));
        var uuid = Str(f, "uuid");
        if (owner == null || uuid == "") return Error(ErrRequest);
        foreach (var x in Users.Where(x => x.Uuid == uuid)) x.Uuid = null;
        owner.Uuid = uuid;
        owner.TransferCode = null;
        return new() { ["new_user_id"] = owner.Id.ToString() };
    }

    public Dictionary<string, object> Get(User u, bool items) => items ? new() { ["UserItemList"] = ItemsJson(u) } : Answer(u, false);

    // User/add_gamemoney (user_id, session?): one more ticket.
    public Dictionary<string, object> AddGameMoney(User u) { u.Money++; u.Session++; return Answer(u, false); }

    // gacha/gacha (user_id, gacha_id, pay=ticket)
    public Dictionary<string, object> Gacha(User u, IFormCollection f)
    {
        int g = Int(f, "gacha_id");
        var pay = Str(f, "pay");
        if (g < 1 || g > 3 || (pay != "" && pay != "ticket") || u.Money <= 0) return Error(ErrRequest);
        u.Money--;
        int id = GachaDresses[g][Rng.Next(GachaDresses[g].Length)];
        AddItem(u, "dress", id, 1);
        return Answer(u, true, new() { ["GachaResult"] = Result(id, "dress") });
    }
    static Dictionary<string, object> Result(int id, string type) => new() { ["item_id"] = id.ToString(), ["item_type"] = type };

    void Give(User u, string type, int id, int n)
    {
        if (type == "ticket" && id == 1) u.Money += n;
        else if (type == "ticket") { u.HalfTickets += n; u.Money += u.HalfTickets / 2; u.HalfTickets %= 2; }
        else if (type == "power") { if (id == 0) u.AxPower += n; else if (id == 1) u.SwordPower += n; else u.LancePower += n; }
        else AddItem(u, type, id, n);
    }

    // gacha/loginbonus (user_id, index)
    public Dictionary<string, object> LoginBonus(User u, IFormCollection f)
    {
        var (type, id, value) = Bonus[Math.Abs(Int(f, "index")) % Bonus.Length];
        if (type == "dress") { var all = GachaDresses.Skip(1).SelectMany(d => d).ToArray(); id = all[Rng.Next(all.Length)]; }
        Give(u, type, id, value);
        var r = Result(id, type);
        r["value"] = value;
        return Answer(u, true, new() { ["LoginBonusResult"] = r });
    }

    // gacha/award (user_id, award_id)
    public Dictionary<string, object> Award(User u, IFormCollection f)
    {
        int a = Int(f, "award_id", -1);
        if (a < 0 || a >= Awards.Length) return Error(ErrRequest);
        var (type, id, num) = Awards[a];
        Give(u, type, id, num);
        return Answer(u, false, new() { ["GachaResult"] = Result(id, type) });
    }

    // user/add_gamepoint (user_id, point): spends that many points.
    public Dictionary<string, object> SpendPoint(User u, IFormCollection f)
    {
        int p = Int(f, "point", -1);
        if (p < 0 || p > u.Point) return Error(ErrRequest);
        u.Point -= p;
        return Answer(u, false);
    }

    // User/mission_clear (user_id, add_exp, add_money, break_dresses[], mission_id?, mission_counter?, mission_score?)
    public Dictionary<string, object> MissionClear(User u, IFormCollection f)
    {
        int exp = Math.Max(0, Int(f, "add_exp")), week = Week(Clock());
        if (u.WeekKey != week) { u.WeekKey = week; u.WeekExp = 0; }
        u.Exp += exp;
        u.WeekExp += exp;
        u.Point += Math.Max(0, Int(f, "add_money"));   // mission gold: Header shows game_point as the money
        foreach (var s in f["break_dresses[]"].Concat(f["break_dresses"]))
            if (int.TryParse(s, out var id))
            {
                if (id >= 10000) AddItem(u, "summon", id - 10000, -1);   // GameMain sends 10000 for a used summon
                else AddItem(u, "dress", id, -1);
            }
        int mission = Int(f, "mission_id");
        if (mission == OnigiriMission) u.OnigiriBest = Math.Max(u.OnigiriBest, Int(f, "mission_score"));
        var drop = new Dictionary<string, object>();   // the arena's dress on an arena clear or a training, a battle item on a stage clear
        bool arena = mission >= 9997 && mission <= 9999;
        int chance = arena ? 50 + 25 * (mission - 9997) : DropChance;   // the arena's levels: 50%, 75%, 100%, as ArenaList shows
        if (mission > 0 && Rng.Next(100) < chance)
        {
            if (mission == OnigiriMission || arena)
            { AddItem(u, "dress", 10, 1); drop["AddDressView"] = new Dictionary<string, object> { ["type"] = "dress", ["id"] = 10 }; }
            else
            { int item = Rng.Next(3); AddItem(u, "item", item, 1); drop["view_add_item_id"] = "item" + item; drop["view_add_item_num"] = 1; }
        }
        return Answer(u, true, drop);
    }

    // Userdress/cure (user_id, dress_id): gives back one of that dress if none is left.
    public Dictionary<string, object> Cure(User u, IFormCollection f)
    {
        int id = Int(f, "dress_id");
        if (id < 1 || id > 11) return Error(ErrRequest);
        if (Count(u, "dress", id) == 0) AddItem(u, "dress", id, 1);
        return Answer(u);
    }

    // User/tresure, User/checkTresure, User/endTresure (user_id)
    public Dictionary<string, object> Tresure(User u, string step)
    {
        long now = Clock();
        if (step == "start") u.TresureTime = now + 6 * 3600;
        if (step == "end" && u.TresureTime > 0)
        {   // a finished hunt gives three tickets, one cut short gives one (as TresureTime shows)
            u.Money += now >= u.TresureTime ? 3 : 1;
            u.TresureTime = 0;
        }
        var r = new Dictionary<string, object> { ["NowTime"] = now };
        if (step != "check") r["User"] = UserJson(u, u.LastLogin);
        return r;
    }

    // ranking/get (type 0 total exp, 1 this week's exp, 2 best onigiri score)
    public Dictionary<string, object> Ranking(IFormCollection f)
    {
        int type = Int(f, "type"), week = Week(Clock());
        Func<User, int> point = type switch { 1 => u => u.WeekKey == week ? u.WeekExp : 0, 2 => u => u.OnigiriBest, _ => u => u.Exp };
        var list = Users.Where(u => type == 0 || point(u) > 0).OrderByDescending(point).ThenBy(u => u.Id).Take(100)
            .Select(u => new Dictionary<string, object> { ["user_name"] = u.Name, ["country"] = u.Country, ["point"] = point(u).ToString() });
        return new() { ["RankingList"] = list.ToList() };
    }
}
