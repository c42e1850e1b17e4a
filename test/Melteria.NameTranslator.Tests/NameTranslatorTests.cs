/*
 * Tests the module through a real ABP application. xUnit creates one per test instance and
 * disposes it afterwards. TranslateAsync runs end to end against the assistant server process,
 * which the class fixture starts once for all tests in the class. The fixture blocks until that
 * server reports it is listening. The parser test checks the part labels and that a reply without
 * JSON throws.
 */
using System.Diagnostics;
using System.Net;
using System.Text.Json;
using Melteria.NameTranslator.Permissions;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Options;
using Volo.Abp;
using Volo.Abp.Authorization.Permissions;
using Xunit;

namespace Melteria.NameTranslator.Tests;

public sealed class NameTranslatorTests : IClassFixture<AssistantServerFixture>, IDisposable
{
    private readonly IAbpApplicationWithInternalServiceProvider _application =
        AbpApplicationFactory.Create<NameTranslatorApplicationContractsModule>(options =>
            options.Configuration.BasePath = AppContext.BaseDirectory);

    /// <summary>
    /// Loads the module as the example does.
    /// </summary>
    public NameTranslatorTests()
    {
        _application.Initialize();
    }

    [Fact]
    public void Module_defines_the_localized_permission_group()
    {
        var context = new PermissionDefinitionContext();
        _application.ServiceProvider.GetRequiredService<NameTranslatorPermissionDefinitionProvider>().Define(context);

        Assert.Equal("Name translator",
            context.Groups["NameTranslator"].DisplayName.Localize(_application.ServiceProvider.GetRequiredService<IStringLocalizerFactory>()).Value);
        Assert.Equal(new[] { "NameTranslator" }, NameTranslatorPermissions.GetAll());
    }

    [Fact]
    public void Parse_reads_a_fenced_reply_with_bare_keys_and_throws_on_one_that_is_not_json()
    {
        var response = NameTranslationParser.Parse("```json\n{s:{n:\"Jo Al Li\",p:[{t:\"Jo\"},{t:\"Al\"},{t:\"Li\"}]}," +
            "t:{n:\"J L\",p:[{t:\"J\",a:[]},{t:\"L\",a:[\"R\",\"Y\"]}]}}\n```");

        // The three source parts are labelled first, middle and last name. The two target parts
        // print unlabelled, and an empty a array prints no alternatives.
        Assert.Equal("Original Name: Jo Al Li Parts: First name: Jo, Middle name: Al, Last name: Li" +
            " Translation: J L Parts: J, L (alternatives: R, Y)", response.ToFriendlyString());
        Assert.Equal("Last name", response.Target.Parts[1].Type);
        Assert.ThrowsAny<JsonException>(() => NameTranslationParser.Parse("Sorry, I can't translate that name."));
    }

    [Fact]
    public async Task TranslateAsync_parses_the_assistants_reply_and_throws_when_the_token_is_refused()
    {
        var request = new TranslationRequestDto("John Smith");
        var text = (await _application.ServiceProvider.GetRequiredService<ITranslateAppService>().TranslateAsync(request))
            .ToFriendlyString();

        // Only the source side is fixed text, because the translated side depends on the server's
        // reply, so the test only checks that alternatives are present.
        Assert.StartsWith("Original Name: John Smith Parts: First name: John, Last name: Smith Translation: ", text);
        Assert.Contains(" (alternatives: ", text);

        // IOptions caches a single Value, so the change reaches the service resolved next; an
        // empty token leaves nothing after Bearer, which the server refuses with 401.
        _application.ServiceProvider.GetRequiredService<IOptions<TranslationApiOptions>>().Value.Token = "";
        var error = await Assert.ThrowsAsync<HttpRequestException>(() =>
            _application.ServiceProvider.GetRequiredService<ITranslateAppService>().TranslateAsync(request));
        // EnsureSuccessStatusCode sets StatusCode on the HttpRequestException it throws.
        Assert.Equal(HttpStatusCode.Unauthorized, error.StatusCode);
    }

    public void Dispose()
    {
        _application.Dispose();
    }
}

/// <summary>
/// Runs the assistant stand-in where appsettings.json points while the tests run.
/// </summary>
public sealed class AssistantServerFixture : IDisposable
{
    /// <summary>
    /// Starts AssistantServer.dll relative to the current directory on the port the service is
    /// configured for; output is redirected so the constructor can read the startup lines.
    /// </summary>
    private readonly Process _server = Process.Start(new ProcessStartInfo("dotnet",
        "AssistantServer.dll --urls http://127.0.0.1:5080") { RedirectStandardOutput = true });

    public AssistantServerFixture()
    {
        // Until it listens or ends.
        while (_server.StandardOutput.ReadLine() is { } line && !line.Contains("Now listening on"))
        {
        }
    }

    public void Dispose()
    {
        // Passing true ends the whole process tree that dotnet started, not just the host process.
        _server.Kill(true);
    }
}
