// Stand-in for the assistant endpoint (assistants API v2), which can't be reached here. It does not
// translate: it writes each part of the name letter by letter in Arabic script.
using System.Collections.Concurrent;
using System.Text.Json;

var app = WebApplication.Create(args);
var replies = new ConcurrentDictionary<string, string>();

// A request without a bearer token is refused.
app.Use((context, next) => context.Request.Headers.Authorization.ToString() is var value
    && value.Length > 7 && value.StartsWith("Bearer ") ? next() : Results.Unauthorized().ExecuteAsync(context));
app.MapPost("/v1/threads/runs", (JsonElement body) =>
{
    var threadId = Guid.NewGuid().ToString("N");
    replies[threadId] = Reply(body.GetProperty("thread").GetProperty("messages")[0].GetProperty("content").GetString());
    return new { id = "run_" + threadId, thread_id = threadId, status = "queued" };
});
app.MapGet("/v1/threads/{threadId}/runs/{runId}", (string runId) => new { id = runId, status = "completed" });
app.MapGet("/v1/threads/{threadId}/messages", (string threadId) =>
    new { data = new[] { new { content = new[] { new { text = new { value = replies[threadId] } } } } } });
app.Run();

// Bare keys inside a ```json fence, as the assistant writes.
static string Reply(string name)
{
    var parts = name.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    return "```json\n{s:{n:\"" + name + "\",p:[" + string.Join(",", parts.Select(p => $"{{t:\"{p}\"}}")) + "]}," +
        "t:{n:\"" + string.Join(" ", parts.Select(p => Arabic(p, true))) + "\",p:[" +
        string.Join(",", parts.Select(p => $"{{t:\"{Arabic(p, true)}\",a:[\"{Arabic(p, false)}\"]}}")) + "]}}\n```";
}

// The alternative leaves out vowels after the first letter.
static string Arabic(string part, bool withVowels)
{
    const string letters = "ابكديفجهيجكلمنوبقرستوفوكيز";
    return string.Concat(part.ToLowerInvariant().Select((c, i) => c is < 'a' or > 'z' ? c.ToString()
        : withVowels || i == 0 || !"aeiou".Contains(c) ? letters[c - 'a'].ToString() : ""));
}
