/*
 * Turns a displayed price into cents and posts the order details as JSON to a local checkout
 * endpoint, returning the raw response text. Start_Order does the conversion and then calls
 * CreateStripeSession.
 */
using System.Net.Http;
using System.Text.Json;
using System.Text;

namespace VideoScaler
{
    public static class ProcessPayment
    {
        public static async Task<string> Start_Order(string email, string name, string product, string price, string currency)
        {
            price = price.TrimStart('$');
            // Strips leading dollar signs and parses with the current culture. "$19.99" becomes
            // 19.99, which rounds to 1999 cents, and non-numeric text throws.
            long priceInCents = (long)Math.Round(double.Parse(price) * 100);
            return await CreateStripeSession(email, name, product, priceInCents, currency);
        }
        public static async Task<string> CreateStripeSession(string email, string name, string product, long amount, string currency)
        {
            var paymentData = new { email, name, product, amount, currency };
            string jsonData = JsonSerializer.Serialize(paymentData);
            var content = new StringContent(jsonData, Encoding.UTF8, "application/json");

            using (var client = new HttpClient())
            {
                // The body is returned whatever the HTTP status, so an error reply comes back as
                // an ordinary string.
                HttpResponseMessage response = await client.PostAsync("https://localhost:443/Checkout/CreateCheckoutSession", content);
                string responseContent = await response.Content.ReadAsStringAsync();
                return responseContent;
            }
        }
        public static string Get_OrderStatus()
        {
            string status = "Approved";
            return status;
        }
    }
}
