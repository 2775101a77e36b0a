// Stand-in for the claims server: the REST API that src/Services/RestService.cs calls, with the
// causes, texts, FAQs and airlines read from the files in Data/ and the claims kept in memory.
// It listens on http://127.0.0.1:5080 unless given --urls; Create lets tests start it in-process.
using System.Text.Json.Nodes;

namespace ClaimsServer
{
    public static class Server
    {
        public static void Main(string[] args) => Create(args).Run();

        public static WebApplication Create(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            if (builder.Configuration["urls"] == null)
            {
                builder.WebHost.UseUrls("http://127.0.0.1:5080");
            }
            var app = builder.Build();

            string dati = Path.Combine(AppContext.BaseDirectory, "Data");
            foreach (var nome in new[] { "causa", "condizioni", "informativa", "contatti", "faq" })
            {
                app.MapGet("rest/" + nome, () => Results.File(Path.Combine(dati, nome + ".json"), "application/json"));
            }

            var compagnie = JsonNode.Parse(File.ReadAllText(Path.Combine(dati, "compagnie.json"))).AsArray();
            app.MapGet("compagnia", (string search) => compagnie
                .Where(c => new[] { "ragioneSociale", "codiceCompagnia" }
                    .Any(campo => ((string)c[campo]).Contains(search ?? "", StringComparison.OrdinalIgnoreCase)))
                .ToList());

            var pratiche = new List<JsonObject>();
            app.MapPost("pratica", (JsonObject pratica) =>
            {
                lock (pratiche)
                {
                    string codice = (pratiche.Count + 1).ToString();
                    pratica["codicePratica"] = codice;
                    pratica["aggiornamenti"] = new JsonArray(new JsonObject
                    {
                        ["testoAggiornamento"] = "Pratica ricevuta",
                        ["dataAggiornamento"] = DateTime.Now
                    });
                    pratiche.Add(pratica);
                    return new { success = true, value = codice, message = "Pratica registrata con il codice " + codice };
                }
            });

            app.MapGet("pratica", (string codPratica, string mail) =>
            {
                lock (pratiche)
                {
                    var pratica = pratiche.FirstOrDefault(p => (string)p["codicePratica"] == codPratica
                        && (string)p["anagrafica"]?["mail"] == mail);
                    return pratica != null
                        ? Results.Json(new { success = true, value = pratica })
                        : Results.Json(new { success = false, message = "Pratica non trovata" });
                }
            });

            return app;
        }
    }
}
