/*
 * Fetches order data over HTTP when the page initializes and deserializes the JSON into an Order
 * holding a list of OrderItem rows. OnInitializedAsync first awaits the base initialization, then
 * awaits GetOrderAsync, and only then builds the pivot grid data provider from the loaded items.
 */
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Newtonsoft.Json;
using NavSmartLib.Shared.Extensions;
using TelleRel.Shared.Components;
using TelleRel.Shared.Layouts;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace TelleRel.Pages.Dashboard
{
    [Layout(typeof(MainLayout))]
    public class SampleDashboardBase : AuthorizedPageBase
    {
        [Inject]
        public IHttpClientFactory HttpClientFactory { get; set; }
        protected DxPivotGridDataProvider<OrderItem> PivotGridDataProvider;
        protected Order OrderData;
        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();
            // OrderData must be loaded before the provider is built, because Create reads
            // OrderData.Items here.
            OrderData = await GetOrderAsync();
            // Task.FromResult hands the provider a task that has already completed, since the
            // items are fully loaded at this point.
            PivotGridDataProvider = DxPivotGridDataProvider<OrderItem>
                .Create(Task.FromResult(OrderData.Items));
        }

        async Task<Order> GetOrderAsync()
        {
            // The client comes from the injected factory under the name "DashboardClient", and the
            // using declaration disposes it when the method returns.
            using var httpClient = HttpClientFactory.CreateClient("DashboardClient");
            var response = await httpClient.GetAsync("https://bi.syncfusion.com/northwindservice/api/orders");
            var content = await response.Content.ReadAsStringAsync();
            return content.FromJson<Order>();
        }

        public class OrderItem
        {
            public string ShipCity { get; set; }
            public string ShipCountry { get; set; }
            public double UnitPrice { get; set; }
            public int Quantity { get; set; }
            public double Discount { get; set; }
            public string ProductName { get; set; }
            public string QuantityPerUnit { get; set; }
            /// <summary>
            /// Maps the JSON key "UnitPrice(Products)", which cannot be a C# identifier, onto this
            /// property so it stays separate from UnitPrice.
            /// </summary>
            [JsonProperty("UnitPrice(Products)")]
            public double UnitPriceProducts { get; set; }
            public int UnitsInStock { get; set; }
            public int UnitsOnOrder { get; set; }
        }

        public class Order
        {
            public List<OrderItem> Items { get; set; }
            public int Count { get; set; }
        }
    }
}
