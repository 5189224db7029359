/*
 * Integration tests driving the products HTTP API through an in-process test server. They cover
 * listing with a wildcard CORS origin, lookup by id, refusal of a repeated identifier, update and
 * delete, and each test also checks a failure answer. Helpers post products, recover ids from the
 * JSON list, and build a client whose context has no database, so failures surface as 500.
 */
namespace DSCC.CW1._brivotix.Tests
{
    using System;
    using System.Linq;
    using System.Net.Http;
    using System.Net.Http.Json;
    using System.Text.Json;
    using System.Threading.Tasks;
    using DSCC.CW1._brivotix.API;
    using DSCC.CW1._brivotix.Data;
    using Microsoft.AspNetCore.Mvc.Testing;
    using Microsoft.AspNetCore.TestHost;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.Extensions.DependencyInjection;
    using Xunit;

    public class ProductsApiTests : IClassFixture<WebApplicationFactory<Startup>>
    {
        private const string Url = "api/products";

        private readonly WebApplicationFactory<Startup> factory;

        private readonly HttpClient client;

        public ProductsApiTests(WebApplicationFactory<Startup> factory)
        {
            this.factory = factory;
            this.client = factory.CreateClient();
        }

        [Fact]
        public async Task ListAnswersStoredProductsToAnyOrigin()
        {
            var id = await this.Add("list-1");
            var request = new HttpRequestMessage(HttpMethod.Get, Url);
            // An Origin header makes the response carry CORS headers; the test expects the
            // wildcard.
            request.Headers.Add("Origin", "http://example.com");
            var response = await this.client.SendAsync(request);

            Assert.Equal("*", response.Headers.GetValues("Access-Control-Allow-Origin").Single());
            // Expects camelCase JSON with id before identifier.
            Assert.Contains($"{{\"id\":\"{id}\",\"identifier\":\"list-1\"}}", await response.Content.ReadAsStringAsync());
            Assert.Equal(500, (int)(await this.ClientWithoutDatabase().GetAsync(Url)).StatusCode);
        }

        [Fact]
        public async Task GetByIdAnswersTheProductOrNoContent()
        {
            var id = await this.Add("get-1");

            Assert.Contains("\"identifier\":\"get-1\"", await this.client.GetStringAsync($"{Url}/{id}"));
            // A random Guid matches no stored product, which the API answers with 204 No Content.
            Assert.Equal(204, (int)(await this.client.GetAsync($"{Url}/{Guid.NewGuid()}")).StatusCode);
            Assert.Equal(500, (int)(await this.ClientWithoutDatabase().GetAsync($"{Url}/{id}")).StatusCode);
        }

        [Fact]
        public async Task AddRefusesRepeatedIdentifier()
        {
            await this.Add("add-1");

            // A second post with the same identifier must return the refusal message.
            Assert.Contains("Xato! Bu mahsulot turi mavjud.", await this.Post(new { identifier = "add-1" }));
        }

        [Fact]
        public async Task UpdateReplacesStoredProductAndRefusesUnknownId()
        {
            var id = await this.Add("update-1");

            // A known non-empty id takes the update path, yet the API still answers with the added
            // message.
            Assert.Contains("added successfully", await this.Post(new { id, identifier = "update-2" }));
            Assert.Contains("\"identifier\":\"update-2\"", await this.client.GetStringAsync($"{Url}/{id}"));
            // An unknown non-empty id fails the stored lookup, so nothing is saved.
            Assert.Contains("not added", await this.Post(new { id = Guid.NewGuid(), identifier = "update-3" }));
        }

        [Fact]
        public async Task DeleteRemovesStoredProductAndRefusesUnknownId()
        {
            var id = await this.Add("delete-1");

            Assert.Contains("deleted successfully", await this.Delete(id));
            // The first delete removed the product, so the repeated one finds nothing.
            Assert.Contains("not deleted", await this.Delete(id));
        }

        private async Task<Guid> Add(string identifier)
        {
            // The id is read back from the list's data array; each test uses its own identifiers
            // so Single finds exactly one entry even when products from other tests remain.
            Assert.Contains("added successfully", await this.Post(new { identifier }));
            var list = JsonDocument.Parse(await this.client.GetStringAsync(Url)).RootElement.GetProperty("data");
            return list.EnumerateArray().Single(p => p.GetProperty("identifier").GetString() == identifier).GetProperty("id").GetGuid();
        }

        private HttpClient ClientWithoutDatabase()
        {
            // Options with no provider configured, registered after the app's own services so this
            // context is the one resolved; data access then fails and the tests expect 500.
            var options = new DbContextOptionsBuilder<DataContext>().Options;
            return this.factory.WithWebHostBuilder(b => b.ConfigureTestServices(s => s.AddScoped(p => new DataContext(options)))).CreateClient();
        }

        private async Task<string> Post(object product)
        {
            return await (await this.client.PostAsJsonAsync(Url, product)).Content.ReadAsStringAsync();
        }

        private async Task<string> Delete(Guid id)
        {
            // The id goes in the query string, not the path.
            return await (await this.client.DeleteAsync($"{Url}?id={id}")).Content.ReadAsStringAsync();
        }
    }
}
