/*
 * Runs a name through the assistants API. One POST creates a thread that holds the name as a user
 * message and starts a run on it. The run is then polled until it leaves the queued and
 * in-progress states, and the thread's first listed message is parsed. SendAsync adds the bearer
 * token and the assistants v2 header to every call and throws on a failed status. One static
 * HttpClient serves every instance.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.Extensions.Options;
using Volo.Abp.DependencyInjection;

namespace Melteria.NameTranslator;

/// <summary>
/// Translates a name through the assistant that <see cref="TranslationApiOptions"/> names.
/// </summary>
public class TranslateAppService : ITranslateAppService, ITransientDependency
{
    private static readonly HttpClient _httpClient = new();
    private readonly TranslationApiOptions _options;

    public TranslateAppService(IOptions<TranslationApiOptions> options)
    {
        _options = options.Value;
    }

    public async Task<NameTranslationParser.TranslationResponse> TranslateAsync(TranslationRequestDto request)
    {
        var run = await SendAsync(HttpMethod.Post, "threads/runs", JsonContent.Create(new
        {
            assistant_id = _options.AssistantId,
            thread = new { messages = new[] { new { role = "user", content = request.Name } } }
        }));
        // Interpolating a JsonElement of string kind gives its text without quotes, so thread
        // becomes threads/<id>.
        var thread = $"threads/{run.GetProperty("thread_id")}";
        // Polls every half second; any other status ends the loop, and there is no limit on the
        // number of polls.
        while (run.GetProperty("status").GetString() is "queued" or "in_progress")
        {
            await Task.Delay(500);
            run = await SendAsync(HttpMethod.Get, $"{thread}/runs/{run.GetProperty("id")}");
        }

        // The newest message comes first.
        var reply = (await SendAsync(HttpMethod.Get, $"{thread}/messages")).GetProperty("data")[0].GetProperty("content")[0];
        return NameTranslationParser.Parse(reply.GetProperty("text").GetProperty("value").GetString());
    }

    /// <summary>
    /// Returns the assistant's JSON answer; a failed status throws.
    /// </summary>
    private async Task<JsonElement> SendAsync(HttpMethod method, string path, HttpContent content = null)
    {
        // The path is appended by plain concatenation, so Uri must end with a slash, as in .../v1/
        // + threads/runs.
        using var message = new HttpRequestMessage(method, _options.Uri + path) { Content = content };
        message.Headers.Authorization = new AuthenticationHeaderValue("Bearer", _options.Token);
        message.Headers.Add("OpenAI-Beta", "assistants=v2");
        using var response = await _httpClient.SendAsync(message);
        return await response.EnsureSuccessStatusCode().Content.ReadFromJsonAsync<JsonElement>();
    }
}
