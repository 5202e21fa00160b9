using System.Net;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Web1.Interfaces;
using Xunit;

namespace Web1.Tests
{
    public class SiteTests : IClassFixture<WebApplicationFactory<Program>>
    {
        private readonly WebApplicationFactory<Program> _site;

        public SiteTests(WebApplicationFactory<Program> site)
        {
            _site = site;
        }

        private async Task<string> GetPage(string url)
        {
            return WebUtility.HtmlDecode(await _site.CreateClient().GetStringAsync(url));
        }

        [Fact]
        public async Task HomeListsCategoriesWithTheirProducts()
        {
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
    }
}
