extern alias TelegramBotApi;

using System.Net;
using System.Net.Http.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Web1.Interfaces;
using Web1.Models;
using Xunit;

namespace Web1.Tests
{
    public class Servers : IDisposable
    {
        public readonly WebApplicationFactory<TelegramBotApi::Program> BotApi = new();
        public readonly WebApplicationFactory<Program> Site = new();

        public Servers()
        {
            // The site's bot connects to this server by address, not through the factory's client,
            // so Kestrel is put on a fixed port before the server starts.
            BotApi.UseKestrel(8081);
            BotApi.StartServer();
            // The site starts after the Bot API because site startup already calls the bot.
            Site.StartServer();
        }

        public void Dispose()
        {
            Site.Dispose();
            BotApi.Dispose();
        }
    }

    public class SiteTests : IClassFixture<Servers>
    {
        /// <summary>
        /// Only messages sent to this chat are counted, so the update that chat 42 posts is not
        /// mistaken for the bot's reply.
        /// </summary>
        private const long OwnerChatId = 813504003;
        private readonly WebApplicationFactory<Program> _site;
        private readonly HttpClient _botApi;

        public SiteTests(Servers servers)
        {
            _site = servers.Site;
            _botApi = servers.BotApi.CreateClient();
        }

        private async Task<string> GetPage(string url)
        {
            // Decoding the HTML entities lets the Cyrillic text be compared as it is written.
            return WebUtility.HtmlDecode(await _site.CreateClient().GetStringAsync(url));
        }

        private async Task WaitForSentToOwner(string text, int times)
        {
            // 100 tries at 100 ms each gives the bot about ten seconds.
            for (var tries = 0; tries < 100; tries++)
            {
                var sent = await _botApi.GetFromJsonAsync<JsonArray>("/sent");
                // The check is "at least", because sends to the same chat pile up: the startup
                // text counts once, and each later update adds one more.
                if (sent!.Count(m => (long)m!["chat"]!["id"]! == OwnerChatId && (string?)m["text"] == text) >= times)
                {
                    return;
                }
                await Task.Delay(100);
            }
            Assert.Fail($"\"{text}\" was not sent {times} times to the owner's chat");
        }

        [Fact]
        public async Task HomeListsCategoriesWithTheirProducts()
        {
            // Each tag becomes a space and runs of whitespace shrink to one space, so the expected
            // sentence matches whatever the markup is.
            var text = Regex.Replace(Regex.Replace(await GetPage("/"), "<[^>]+>", " "), "\\s+", " ");
            Assert.Contains("Плодовые деревья Яблони, груши, вишни. Красавица: Груша. Трёхлетнее дерево, 1000, 20 available "
                + "Хвойные деревья Ёлки, туи, можжевельники. Смарагд: Туя. Трёхлетнее дерево, 600, 10 available", text);
        }

        [Fact]
        public async Task PrivacyAnswers()
        {
            var response = await _site.CreateClient().GetAsync("/Home/Privacy");
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        }

        [Fact]
        public async Task ErrorShowsRequestId()
        {
            Assert.Matches("Request ID: <code>\\S+</code>", await GetPage("/Home/Error"));
        }

        [Fact]
        public void GetObjectProductFindsById()
        {
            var products = _site.Services.GetRequiredService<IAllProducts>();
            Assert.Equal("Красавица", products.GetObjectProduct(2).Name);
        }

        [Fact]
        public async Task BotSendsTheStartTextAtStartAndForEachMessage()
        {
            var text = _site.Services.GetRequiredService<IConfiguration>()["Telegram:Text"]!;
            await WaitForSentToOwner(text, 1);
            // An update from some other chat should make the bot send the start text to the owner
            // a second time.
            await _botApi.PostAsync("/updates?chatId=42&text=hi", null);
            await WaitForSentToOwner(text, 2);

            var helper = new TelgramBotHelper(_site.Services.GetRequiredService<IConfiguration>());
            // An update that carries only an edited message is handed to the handler with a null
            // client, and the test passes if the call doesn't throw.
            await helper.HandleUpdateAsync(null!, new Telegram.Bot.Types.Update { EditedMessage = new() }, default);
        }

        [Fact]
        public async Task StaticTestIntroducesTheBotAndSendsItsText()
        {
            var output = new StringWriter();
            // Console output is captured so that the bot's self-introduction can be checked.
            Console.SetOut(output);
            await TelgramBotHelper.Test("Проверка", true);
            Assert.Contains("I am user 7000000001 and my name is Web1 Bot", output.ToString());
            await WaitForSentToOwner("Проверка", 1);
        }
    }
}
