/*
 * Drives the app end to end: Play clears the app's shared content, sets up the host, builds a
 * fresh App and feeds Phone.Run one command per line, returning everything printed, screens and
 * alerts alike. The assertions match exact slices of that transcript, in which the bracketed
 * numbers are the indexes the next command uses and restart from 1 on every screen. The tests need
 * a claims server at the address the app reads, and two of them point DRAVATIA_API_URL elsewhere
 * and restore it in finally, so the host, the App and that variable are shared state that tests of
 * one collection must not use at once.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using DravaTia.Models;
using DravaTia.Services;
using PhoneHost;
using Xunit;

namespace DravaTia.Tests
{
    /// <summary>
    /// Each job as a user does it: the real App on the PhoneHost, fed a script of commands,
    /// against the claims server started for the tests.
    /// </summary>
    [Collection("App")]
    public class JobsTests
    {
        /// <summary>
        /// The host prints each alert as ALERT, title, colon and message, so this is the whole line
        /// for the app's warning when a server call fails.
        /// </summary>
        private const string ErroreServer = "ALERT Attenzione: Errore nella comunicazione con i server, si prega di riprovare più tardi";

        /// <summary>
        /// Run reads until the reader ends, so a script with no quit stops after its last command,
        /// and an empty script prints only the first screen.
        /// </summary>
        private static string Play(params string[] commands)
        {
            // App.WebContent is static, so it is cleared to keep content loaded by an earlier test
            // out of this run.
            App.WebContent = null;
            // Only the first call to Setup does anything, so calling it on every run adds no
            // second alert subscription.
            Phone.Setup();
            // Constructing the App makes it Application.Current, whose MainPage Run then shows;
            // the instance is not kept here.
            new App();
            var output = new StringWriter();
            Phone.Run(new StringReader(string.Join("\n", commands)), output);
            return output.ToString();
        }

        /// <summary>
        /// A screen header is the name between === marks followed by a newline, so the last "=== "
        /// found opens the last screen's header and the result runs from there to the end.
        /// </summary>
        private static string LastScreen(string output) => output.Substring(output.LastIndexOf("=== "));

        [Fact]
        public void Avvio_MostraIlMenu()
        {
            var output = Play();

            Assert.StartsWith("=== MenuPage ===\n[1] Pulsante: Inserisci Nuova Pratica\n[2] Pulsante: Visualizza Pratica\n", output);
            Assert.DoesNotContain("ALERT", output);
        }

        [Fact]
        public void Avvio_SenzaServer_AvvisaEMostraIlMenu_IPulsantiRiprovano()
        {
            var url = Environment.GetEnvironmentVariable("DRAVATIA_API_URL");
            // An address where the test expects no server, so each call the app makes fails.
            Environment.SetEnvironmentVariable("DRAVATIA_API_URL", "http://127.0.0.1:1/");
            try
            {
                var output = Play("tap 1", "tap 4");

                // One error comes at startup, before the first screen, and one from each of the
                // two taps, which retry and fail again; splitting on the line gives one piece more
                // than the count.
                Assert.Equal(3, output.Split(ErroreServer + "\n").Length - 1);
                Assert.StartsWith(ErroreServer + "\n=== MenuPage ===", output);
                Assert.StartsWith("=== MenuPage ===", LastScreen(output));
            }
            finally
            {
                Environment.SetEnvironmentVariable("DRAVATIA_API_URL", url);
            }
        }

        [Fact]
        public void NuovaPratica_QuattroFasi_OgniControlloFallisceUnaVolta_IlServerLaRiceve()
        {
            // The button that leaves each phase is pressed once before its fields are filled, so
            // each phase's check fails once; then pick 1 0 takes the first cause, 3 and 25 go into
            // the two number pickers, nord is typed into the company box and suggestion 0 chosen,
            // tap 2 opens the contract and back returns, and the two toggles accept before the
            // last tap.
            var output = Play(
                "tap 1", "tap 5", "pick 1 0", "type 2 3", "type 3 25", "tap 5",
                "tap 6", "date 1 2026-11-20", "type 2 nord", "pick 2 0", "type 3 NA45", "type 4 Viaggiavo con mio figlio", "tap 6",
                "tap 5", "type 1 Mario", "type 2 Rossi", "type 3 mario.rossi@mail.example", "tap 5",
                "tap 5", "tap 2", "back", "toggle 1", "toggle 3", "tap 5");

            Assert.Contains("=== NewItemPageCausa ===\nFase 1: Causa del disagio\nDisagio\n[1] Picker: Selezionare un disagio...", output);
            Assert.Contains("Ritardo\nOre\nMinuti\n[2] Numero: 0\n[3] Numero: 0\n", output);
            Assert.Contains("ALERT Attenzione: \nCausa è obbligatorio\n=== NewItemPageCausa", output);
            Assert.Contains("[2] AutoSuggestBox: nord\n      0: Nordica Air\n", output);
            Assert.Contains("ALERT Attenzione: \nNumero volo 1 è obbligatorio\nCompagnia aerea 1 è obbligatoria\n=== NewItemPageVoli", output);
            Assert.Contains("ALERT Attenzione: \nNome è obbligatorio\nCognome è obbligatorio\nMail non valida\n=== NewItemPageAnagrafica", output);
            // The 205 minutes show as 3 ore e 25 minuti, and the date typed without a time shows
            // at midnight.
            Assert.Contains("Ritardo\n3 ore e 25 minuti\nVolo 1\nData Volo\n20/11/2026, 00:00\nCompagnia\nNordica Air\nNumero Volo\nNA45\nNote\nViaggiavo con mio figlio\n", output);
            Assert.Contains("ALERT Attenzione: \nSi prega di accettare le condizioni di contratto\nSi prega di accettare l'informativa della privacy\n=== NewItemPageRiepilogo", output);
            Assert.Contains("=== ContractPage ===\n<h3>Condizioni contrattuali</h3>", output);
            Assert.StartsWith("=== MenuPage ===", LastScreen(output));

            // The code is the last word of the confirmation alert; reading the claim back with the
            // mail typed in checks what the server stored, not what was shown.
            var conferma = output.Split('\n').Single(line => line.StartsWith("ALERT Operazione eseguita: Pratica registrata con il codice "));
            var pratica = new RestService().GetPratica(conferma.Split(' ').Last(), "mario.rossi@mail.example").Value;
            Assert.Equal("Volo in ritardo", pratica.Causa.Nome);
            Assert.Equal(3 * 60 + 25, pratica.MinutiRitardo);
            Assert.Equal(new DateTime(2026, 11, 20), pratica.Voli.Single().DataVolo);
            Assert.Equal("Nordica Air", pratica.Voli[0].CompagniaAerea.RagioneSociale);
            Assert.Equal("NA45", pratica.Voli[0].NumeroVolo);
            Assert.True(pratica.Voli[0].VoloDisagiato);
            Assert.Equal("Viaggiavo con mio figlio", pratica.Note);
            Assert.Equal(("Mario", "Rossi"), (pratica.Anagrafica.Nome, pratica.Anagrafica.Cognome));
            Assert.True(pratica.AccContratto && pratica.AccPrivacy);
        }

        [Fact]
        public void NuovaPratica_ServerPersoCercandoLaCompagnia_AvvisaERestaAiVoli()
        {
            var url = Environment.GetEnvironmentVariable("DRAVATIA_API_URL");
            // Port 0 lets the system pick a free port, and --urls keeps Create from using its
            // fixed default; the address actually bound is read from server.Urls after start.
            var server = ClaimsServer.Server.Create(new[] { "--urls", "http://127.0.0.1:0" });
            server.StartAsync().Wait();
            Environment.SetEnvironmentVariable("DRAVATIA_API_URL", server.Urls.First() + "/");
            try
            {
                // The first run leaves the app on the flights page; the second Run reuses that
                // App, since Application.Current is unchanged, and starts from the page still
                // current.
                Play("tap 1", "pick 1 0", "tap 5");
                // Stopped off the host's loop thread, whose context nothing pumps while it waits.
                Task.Run(() => server.DisposeAsync().AsTask()).Wait();
                var writer = new StringWriter();
                Phone.Run(new StringReader("type 2 nord"), writer);
                var output = writer.ToString();

                // Typing into the company box searches the server that is now gone, so the error
                // alert must come right before the last screen, still the flights page.
                Assert.EndsWith(ErroreServer + "\n" + LastScreen(output), output);
                Assert.StartsWith("=== NewItemPageVoli ===", LastScreen(output));
            }
            finally
            {
                Environment.SetEnvironmentVariable("DRAVATIA_API_URL", url);
            }
        }

        [Fact]
        public void VisualizzaPratica_TrovataConLaSuaMail_RifiutataConUnAltra()
        {
            // Stored straight through RestService, with no UI; setting Anagrafica's fields without
            // creating it relies on Pratica making one.
            var pratica = new Pratica
            {
                Causa = new Causa { Nome = "Volo cancellato", CausaSpeciale = CausaSpecialeType.NO, NumeroVoli = NumeroVoliType._1 },
                MinutiRitardo = 130,
                Note = "Nessuna",
                Voli = new System.Collections.Generic.List<Volo>()
            };
            pratica.Anagrafica.Nome = "Anna";
            pratica.Anagrafica.Mail = "anna@mail.example";
            var codice = new RestService().InsertPratica(pratica).Value;

            // The same code is searched first with another mail, which the server refuses, then
            // with the stored one.
            var output = Play("tap 2", "type 1 " + codice, "type 2 altro@mail.example", "tap 4", "type 2 anna@mail.example", "tap 4");

            Assert.Contains("ALERT Operazione non eseguita: Pratica non trovata\n=== SearchItemPage ===", output);
            Assert.StartsWith("=== ItemDetailPage ===\nNome\nAnna\n", LastScreen(output));
            // 130 minutes show as 2 ore e 10 minuti, and Pratica ricevuta is the update the claims
            // server adds to each claim it receives.
            Assert.Contains("Disagio\nVolo cancellato\nRitardo\n2 ore e 10 minuti\nPratica ricevuta\n", LastScreen(output));
        }

        [Fact]
        public void Faq_ElencaLeFaqDelServer()
        {
            var output = LastScreen(Play("tap 4"));

            Assert.StartsWith("=== FaqPage ===\nQuando spetta il rimborso?\n", output);
            Assert.Contains("Come seguo la mia pratica?", output);
        }

        [Fact]
        public void Contatti_MostraIContattiDelServer()
        {
            Assert.StartsWith("=== ContactsPage ===\n<h3>Contatti</h3>", LastScreen(Play("tap 5")));
        }

        [Fact]
        public void Web_ApreIlSitoDallaPagina()
        {
            // The host prints OPEN with the address instead of opening it, and the menu stays on
            // screen.
            Assert.Contains("OPEN https://www.company.example/\n=== MenuPage ===", Play("tap 6"));
        }

        [Fact]
        public void Home_DaFaqEContattiTornaAlMenu()
        {
            // The asserts need only that ContactsPage appears along the way and that the menu is
            // the last screen.
            var output = Play("tap 4", "tap 3", "tap 1");

            Assert.Contains("=== ContactsPage ===", output);
            Assert.StartsWith("=== MenuPage ===", LastScreen(output));
        }
    }
}
