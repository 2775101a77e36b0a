/*
 * Loads the app's content from the claims server, then stores a claim and reads it back, checking
 * that the server returns it only with the mail it was stored under.
 */
using System.Collections.Generic;
using DravaTia.Models;
using DravaTia.Services;
using Xunit;

namespace DravaTia.Tests
{
    /// <summary>
    /// In the App collection with the UI tests, so xUnit never runs it alongside tests that change
    /// DRAVATIA_API_URL.
    /// </summary>
    [Collection("App")]
    public class RestServiceTests
    {
        [Fact]
        public void WebContent_CaricaIlServer_PraticaTrovataSoloConLaSuaMail()
        {
            var webContent = new WebContent();
            // 8 causes and 3 FAQs are the counts in the claims server's data.
            Assert.Equal(8, webContent.Cause.Count);
            Assert.Contains("Condizioni contrattuali", webContent.CondizioniContrattuali);
            Assert.Contains("privacy", webContent.InformativaPrivacy);
            Assert.Equal(3, webContent.Faqs.Count);
            Assert.Contains("Contatti", webContent.Contatti);

            var restService = new RestService();
            var pratica = new Pratica { Causa = webContent.Cause[0], Voli = new List<Volo>() };
            pratica.Anagrafica.Mail = "mario.rossi@mail.example";
            var inserita = restService.InsertPratica(pratica);

            Assert.True(inserita.Success);
            // The claims server numbers each claim as its count plus one, so the code parses as a
            // number.
            Assert.True(long.TryParse(inserita.Value, out _));
            var trovata = restService.GetPratica(inserita.Value, "mario.rossi@mail.example");
            Assert.True(trovata.Success);
            Assert.Equal("Pratica ricevuta", trovata.Value.Aggiornamenti[0].TestoAggiornamento);
            var rifiutata = restService.GetPratica(inserita.Value, "altro@mail.example");
            Assert.False(rifiutata.Success);
            Assert.Equal("Pratica non trovata", rifiutata.Message);
        }
    }
}
