// Stands in for Telegram's Bot API server, which can't be reached from here: it serves in memory the methods
// that Web1's bot calls, and the user's side: POST /updates writes to the bot, GET /sent lists what the bot sent.
using System.Text.Json.Nodes;

var app = WebApplication.Create(args);
var updates = new List<JsonObject>();
var sent = new List<JsonObject>();
var arrived = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);

JsonObject Message(int id, long chatId, string text) => new()
{
    ["message_id"] = id,
    ["date"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds(),
    ["chat"] = new JsonObject { ["id"] = chatId, ["type"] = "private" },
    ["text"] = text
};

(List<JsonObject>, Task) Pending(long offset)
{
    lock (updates)
    {
        // Updates below the offset are kept here, unlike Telegram, which discards them once they
        // are confirmed.
        return (updates.Where(u => (int)u["update_id"]! >= offset).ToList(), arrived.Task);
    }
}

IResult Ok(object result) => Results.Json(new { ok = true, result });

IResult Error(int code, string description) => Results.Json(new { ok = false, error_code = code, description }, statusCode: code);

app.MapPost("/bot{token}/{method}", async (string token, string method, HttpRequest request) =>
{
    var body = request.HasJsonContentType() ? (await request.ReadFromJsonAsync<JsonObject>())! : new JsonObject();
    switch (method)
    {
        case "getMe":
            // Any token is accepted and the name is always "Web1 Bot", unlike Telegram, which
            // rejects unknown tokens and returns the bot's real name.
            return Ok(new { id = long.Parse(token.Split(':')[0]), is_bot = true, first_name = "Web1 Bot" });
        case "sendMessage":
            var text = (string?)body["text"];
            if (string.IsNullOrEmpty(text))
            {
                return Error(400, "Bad Request: message text is empty");
            }
            lock (sent)
            {
                sent.Add(Message(sent.Count + 1, (long)body["chat_id"]!, text));
                return Ok(sent[^1]);
            }
        case "getUpdates":
            var offset = (long?)body["offset"] ?? 0;
            var (pending, arrival) = Pending(offset);
            if (pending.Count == 0)
            {
                await Task.WhenAny(arrival, Task.Delay(TimeSpan.FromSeconds((int?)body["timeout"] ?? 0), app.Lifetime.ApplicationStopping));
                (pending, _) = Pending(offset);
            }
            return Ok(pending);
        default:
            return Error(404, "Not Found");
    }
});

app.MapPost("/updates", (long chatId, string text) =>
{
    lock (updates)
    {
        updates.Add(new JsonObject { ["update_id"] = updates.Count + 1, ["message"] = Message(updates.Count + 1, chatId, text) });
        arrived.TrySetResult();
        arrived = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
        return Ok(updates[^1]);
    }
});

app.MapGet("/sent", () =>
{
    lock (sent)
    {
        return Results.Json(sent.ToList());
    }
});

app.Run();
