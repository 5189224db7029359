namespace DSCC.CW1._brivotix.Tests
{
    using System;
    using System.Linq;
    using System.Net;
    using System.Net.Http;
    using System.Net.Http.Json;
    using System.Text.Json;
    using System.Threading.Tasks;
    using DSCC.CW1._brivotix.API;
    using Microsoft.AspNetCore.Mvc.Testing;
    using Xunit;

    public class ProductsApiTests : IClassFixture<WebApplicationFactory<Startup>>
    {
        private const string Url = "api/products";

        private readonly HttpClient client;

        public ProductsApiTests(WebApplicationFactory<Startup> factory)
        {
            this.client = factory.CreateClient();
        }

        [Fact]
        public async Task ListAnswersStoredProductsToAnyOrigin()
        {
            await this.Post(new { identifier = "list-1" });
            var request = new HttpRequestMessage(HttpMethod.Get, Url);
            request.Headers.Add("Origin", "http://example.com");

            var response = await this.client.SendAsync(request);

            Assert.Equal("*", response.Headers.GetValues("Access-Control-Allow-Origin").Single());
            var data = (await response.Content.ReadFromJsonAsync<JsonElement>()).GetProperty("data");
            Assert.Contains(data.EnumerateArray(), p => p.GetProperty("identifier").GetString() == "list-1");
        }

        [Fact]
        public async Task GetByIdAnswersTheProductOrNoContent()
        {
            await this.Post(new { identifier = "get-1" });
            var id = await this.FindId("get-1");

            var product = await this.client.GetFromJsonAsync<JsonElement>($"{Url}/{id}");
            var missing = await this.client.GetAsync($"{Url}/{Guid.NewGuid()}");

            Assert.Equal("get-1", product.GetProperty("identifier").GetString());
            Assert.Equal(HttpStatusCode.NoContent, missing.StatusCode);
        }

        [Fact]
        public async Task AddStoresNewIdentifierAndRefusesRepeatedOne()
        {
            Assert.Equal("Product information added successfully.", await this.Post(new { identifier = "add-1" }));
            Assert.Equal("Xato! Bu mahsulot turi mavjud.", await this.Post(new { identifier = "add-1" }));
            Assert.NotEqual(Guid.Empty, await this.FindId("add-1"));
        }

        [Fact]
        public async Task UpdateReplacesStoredProductAndRefusesUnknownId()
        {
            await this.Post(new { identifier = "update-1" });
            var id = await this.FindId("update-1");

            Assert.Equal("Product information added successfully.", await this.Post(new { id, identifier = "update-2" }));
            Assert.Equal(id, await this.FindId("update-2"));
            Assert.Equal("Error! Product information not added.", await this.Post(new { id = Guid.NewGuid(), identifier = "update-3" }));
        }

        [Fact]
        public async Task DeleteRemovesStoredProductAndRefusesUnknownId()
        {
            await this.Post(new { identifier = "delete-1" });
            var id = await this.FindId("delete-1");

            Assert.Equal("Product information deleted successfully.", await this.Delete(id));
            Assert.Equal("Error! Product information not deleted.", await this.Delete(id));
            Assert.Equal(Guid.Empty, await this.FindId("delete-1"));
        }

        private async Task<string> Post(object product)
        {
            var response = await this.client.PostAsJsonAsync(Url, product);
            return (await response.Content.ReadFromJsonAsync<JsonElement>()).GetProperty("message").GetString();
        }

        private async Task<string> Delete(Guid id)
        {
            var response = await this.client.DeleteAsync($"{Url}?id={id}");
            return (await response.Content.ReadFromJsonAsync<JsonElement>()).GetProperty("message").GetString();
        }

        private async Task<Guid> FindId(string identifier)
        {
            var list = await this.client.GetFromJsonAsync<JsonElement>(Url);
            return list.GetProperty("data").EnumerateArray()
                .Where(p => p.GetProperty("identifier").GetString() == identifier)
                .Select(p => p.GetProperty("id").GetGuid())
                .SingleOrDefault();
        }
    }
}
