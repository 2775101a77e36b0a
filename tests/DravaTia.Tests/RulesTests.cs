/*
 * Checks the claim rules without the UI: the ValidatorService checks, the constraint extensions
 * and Volo in RulesTests, and PraticaViewModel's hour, minute and flight logic in the second
 * class, which needs content from the server. ErrorMessage puts a newline before every error, so
 * even a single error starts with one, and And keeps the errors in the order of the chain.
 */
using System;
using System.Collections.Generic;
using DravaTia.Models;
using DravaTia.Services;
using DravaTia.Utils;
using DravaTia.ViewModels;
using Xunit;

namespace DravaTia.Tests
{
    public class RulesTests
    {
        /// <summary>
        /// The two causes differ in NumeroVoli: a _1 cause passes CausaCheck with 0 flights, while
        /// a _N cause fails with 0 and passes with 2.
        /// </summary>
        private static readonly Causa Ritardo = new Causa { Nome = "Volo in ritardo", NumeroVoli = NumeroVoliType._1 };
        private static readonly Causa Coincidenza = new Causa { Nome = "Coincidenza persa", NumeroVoli = NumeroVoliType._N };

        /// <summary>
        /// A flight with every field the checks ask for; disagiato sets VoloDisagiato, and
        /// VoliCheck fails when no flight has it set.
        /// </summary>
        private static Volo VoloCompleto(bool disagiato) =>
            new Volo { NumeroVolo = "NA45", CompagniaAerea = new CompagniaAerea(), DataVolo = new DateTime(2026, 11, 20), VoloDisagiato = disagiato };

        [Fact]
        public void SearchCheck_RifiutaCodiceNonNumerico()
        {
            var result = ValidatorService.SearchCheck("abc", "mario.rossi@mail.example");

            Assert.True(result.HasErrors);
            Assert.Equal("\nCodice pratica non valido", result.ErrorMessage());
            Assert.False(ValidatorService.SearchCheck("12", "mario.rossi@mail.example").HasErrors);
        }

        [Fact]
        public void AnagraficaCheck_CampiVuotiEMailNonValida_PoiCompleta()
        {
            var anagrafica = new Anagrafica { Nome = "", Mail = "mario.rossi" };
            Assert.Equal("\nNome è obbligatorio\nCognome è obbligatorio\nMail non valida", ValidatorService.AnagraficaCheck(anagrafica).ErrorMessage());

            anagrafica = new Anagrafica { Nome = "Mario", Cognome = "Rossi", Mail = "mario.rossi@mail.example" };
            Assert.False(ValidatorService.AnagraficaCheck(anagrafica).HasErrors);
        }

        [Fact]
        public void CausaCheck_CausaObbligatoria_NumeroVoliSoloPerCauseDiTipoN()
        {
            Assert.Equal("\nCausa è obbligatorio", ValidatorService.CausaCheck(new Pratica(), 0).ErrorMessage());
            Assert.False(ValidatorService.CausaCheck(new Pratica { Causa = Ritardo }, 0).HasErrors);
            Assert.Equal("\nNumero voli è obbligatorio", ValidatorService.CausaCheck(new Pratica { Causa = Coincidenza }, 0).ErrorMessage());
            Assert.False(ValidatorService.CausaCheck(new Pratica { Causa = Coincidenza }, 2).HasErrors);
        }

        [Fact]
        public void VoliCheck_NumeraIVoliDa1_NumeroVoloVuotoNonBloccaLApp()
        {
            var pratica = new Pratica { Voli = new List<Volo> { VoloCompleto(true), new Volo() } };
            // Errors name flights from 1, so the empty second flight is flight 2, and its null
            // NumeroVolo gives a message, not an exception.
            Assert.Equal("\nNumero volo 2 è obbligatorio\nCompagnia aerea 2 è obbligatoria", ValidatorService.VoliCheck(pratica).ErrorMessage());

            pratica.Voli = new List<Volo> { VoloCompleto(false), VoloCompleto(false) };
            pratica.Voli[1].NumeroVolo = "NA4567";
            // NA4567 is refused while NA45 passes, and with no flight marked VoloDisagiato the
            // check adds Nessun volo selezionato.
            Assert.Equal("\nNumero volo 2 non valido\nNessun volo selezionato", ValidatorService.VoliCheck(pratica).ErrorMessage());

            pratica.Voli[1] = VoloCompleto(true);
            Assert.False(ValidatorService.VoliCheck(pratica).HasErrors);

            pratica.Voli = new List<Volo>();
            // An empty list gives that error too.
            Assert.Equal("\nNessun volo selezionato", ValidatorService.VoliCheck(pratica).ErrorMessage());
        }

        [Fact]
        public void ApprovazioneCheck_EntrambeLeAccettazioni()
        {
            Assert.Equal("\nSi prega di accettare le condizioni di contratto", ValidatorService.ApprovazioneCheck(new Pratica { AccPrivacy = true }).ErrorMessage());
            Assert.False(ValidatorService.ApprovazioneCheck(new Pratica { AccPrivacy = true, AccContratto = true }).HasErrors);
        }

        [Fact]
        public void ValidationResult_AndUnisceGliErrori()
        {
            var pratica = new Pratica { Voli = new List<Volo> { VoloCompleto(true) } };
            // Only the mail and the missing Causa fail, as the single flight is complete; the
            // messages follow the order of the chain.
            var result = ValidatorService.AnagraficaCheck(new Anagrafica { Nome = "Mario", Cognome = "Rossi" })
                .And(ValidatorService.CausaCheck(pratica, 1))
                .And(ValidatorService.VoliCheck(pratica));

            Assert.Equal("\nMail non valida\nCausa è obbligatorio", result.ErrorMessage());
        }

        [Fact]
        public void Constraints_MailSenzaNomeNeSpazi_NumericSoloNumeri()
        {
            // IsValidEmail and Numeric return a check that runs only when invoked, hence the
            // second pair of parentheses; null gives false rather than an exception, and an
            // address with a display name or a leading space is refused.
            Assert.True("mario.rossi@mail.example".IsValidEmail()());
            Assert.False("Mario Rossi <mario.rossi@mail.example>".IsValidEmail()());
            Assert.False(" mario.rossi@mail.example".IsValidEmail()());
            Assert.False(((string)null).IsValidEmail()());
            Assert.True("123".Numeric()());
            Assert.False("12a".Numeric()());
            Assert.False(((string)null).Numeric()());
        }

        [Fact]
        public void Volo_DataVolo_TieneLaDataImpostata()
        {
            var volo = new Volo { DataVolo = new DateTime(2026, 11, 20) };

            Assert.Equal(new DateTime(2026, 11, 20), volo.DataVolo);
        }
    }

    /// <summary>
    /// In the App collection because each instance loads WebContent from the server; xUnit builds a
    /// new instance, and so a fresh view model, for every test.
    /// </summary>
    [Collection("App")]
    public class PraticaViewModelTests
    {
        private readonly PraticaViewModel viewModel = new PraticaViewModel(new WebContent());

        [Fact]
        public void OreEMinuti_OgnunoTieneLaParteDellAltro()
        {
            // Hours and minutes are kept as one total in Pratica.MinutiRitardo: 3 and 25 give 205,
            // then hours set to 2 give 145, keeping the 25 minutes.
            viewModel.OreRitardo = 3;
            viewModel.MinutiRitardo = 25;
            viewModel.OreRitardo = 2;

            Assert.Equal(2 * 60 + 25, viewModel.Pratica.MinutiRitardo);
            Assert.Equal(25, viewModel.MinutiRitardo);
        }

        [Fact]
        public void GeneraVoli_UnVoloEDisagiato_PiuVoliNumeratiDa1()
        {
            viewModel.Causa = viewModel.Cause[0];
            // Cause[0] needs one flight, which GeneraVoli marks as the disagiato one.
            var volo = Assert.Single(viewModel.GeneraVoli());
            Assert.True(volo.VoloDisagiato && !volo.IsNVoli);

            // With NumeroVoli 3 the list has three flights numbered 1 to 3, none marked disagiato,
            // and it is the same list the Pratica holds.
            viewModel.NumeroVoli = 3;
            var voli = viewModel.GeneraVoli();
            Assert.Same(voli, viewModel.Pratica.Voli);
            Assert.Equal(new[] { 1, 2, 3 }, voli.ConvertAll(v => v.ProgrVolo));
            Assert.True(voli.TrueForAll(v => v.IsNVoli && !v.VoloDisagiato));
        }

        [Fact]
        public void NuovaCausa_RiportaINumeroVoliA1TranneSeDiTipoN()
        {
            // Cause[3] is of type N, so choosing it keeps the 3 flights already set, while
            // choosing Cause[0] puts NumeroVoli back to 1.
            var coincidenza = viewModel.Cause[3];
            Assert.True(coincidenza.IsNVoli);

            viewModel.NumeroVoli = 3;
            viewModel.Causa = coincidenza;
            Assert.Equal(3, viewModel.NumeroVoli);
            Assert.True(viewModel.IsNVoli);

            viewModel.Causa = viewModel.Cause[0];
            Assert.Equal(1, viewModel.NumeroVoli);
            Assert.False(viewModel.IsNVoli);
        }
    }
}
