/*
 * Builds each ValidationResult from a list of (condition, key, message) tuples, one method per
 * group of Pratica fields, plus SearchCheck for a lookup. Each condition is a Func<bool> that runs
 * when the result is constructed, and AllCheck chains four groups with And. In VoliCheck, the
 * MinLength and MaxLength checks share the key numeroVoloN, so only the first failing one is kept.
 * A final voloDisagiato check starts from a false function and Or-s in every flight, so it fails
 * when no flight is marked, including when Voli is empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using DravaTia.Models;
using DravaTia.Utils;
using Xamarin.Forms;

namespace DravaTia.Services
{
    internal class ValidatorService
    {
        /// <summary>
        /// Nome and Cognome must pass NotEmpty, and Mail must pass IsValidEmail.
        /// </summary>
        public static Models.ValidationResult AnagraficaCheck(Anagrafica anagrafica) => new Models.ValidationResult(new List<Tuple<Func<bool>, string, string>>() {
            new Tuple<Func<bool>, string, string>(anagrafica.Nome.NotEmpty(), "anagrafica.nome", "Nome è obbligatorio"),
            new Tuple<Func<bool>, string, string>(anagrafica.Cognome.NotEmpty(), "anagrafica.cognome", "Cognome è obbligatorio"),
            new Tuple<Func<bool>, string, string>(anagrafica.Mail.IsValidEmail(), "anagrafica.mail", "Mail non valida")
        });

        /// <summary>
        /// The numeroVoli check passes when nVoli is above 0, when there is no Causa, or when the
        /// Causa is not an _N cause. For example, an _N cause with nVoli 0 fails, while a missing
        /// Causa is reported only under causa.
        /// </summary>
        public static Models.ValidationResult CausaCheck(Pratica pratica, int nVoli) =>
            new Models.ValidationResult(new List<Tuple<Func<bool>, string, string>>() {
            new Tuple<Func<bool>, string, string>(pratica.Causa.NotNull(), "causa", "Causa è obbligatorio"),
            new Tuple<Func<bool>, string, string>(((nVoli.NotNull().And(() => nVoli > 0)).Or((pratica.Causa.Null().Or(() => !pratica.Causa.IsNVoli)))), "numeroVoli", "Numero voli è obbligatorio")
        });

        /// <summary>
        /// Every flight gets four checks, keyed by its number counted from 1 as the page shows it,
        /// so flight 2 fails under "numeroVolo2" or "dataVolo2".
        /// </summary>
        public static Models.ValidationResult VoliCheck(Pratica pratica) => new Models.ValidationResult(

                Enumerable.Range(0, pratica.Voli.Count)
                .Select(x => (x + 1, pratica.Voli[x]))
                .SelectMany(x => new List<Tuple<Func<bool>, string, string>>() {
                    new Tuple<Func<bool>, string, string>(x.Item2.NumeroVolo.MinLength(1), "numeroVolo" + x.Item1, "Numero volo " + x.Item1 + " è obbligatorio"),
                    new Tuple<Func<bool>, string, string>(x.Item2.NumeroVolo.MaxLength(5), "numeroVolo" + x.Item1, "Numero volo " + x.Item1 + " non valido"),
                    new Tuple<Func<bool>, string, string>(x.Item2.CompagniaAerea.NotNull(), "compagniaAerea" + x.Item1, "Compagnia aerea " + x.Item1 + " è obbligatoria"),
                    new Tuple<Func<bool>, string, string>(x.Item2.DataVolo.NotNull(), "dataVolo" + x.Item1, "Data volo " + x.Item1 + " è obbligatoria"),
                })
                .Union(Enumerable.Range(0, pratica.Voli.Count)
                .Select(x => (x, pratica.Voli[x]))
                .Select(x => x.Item2.VoloDisagiato.NotNull().And(() => x.Item2.VoloDisagiato))
                .Aggregate((Func<bool>)(() => false), (x, y) => x.Or(y))
                .Yield()
                .Select(x => new Tuple<Func<bool>, string, string>(x, "voloDisagiato", "Nessun volo selezionato"))).ToList()
            );


        /// <summary>
        /// Both acceptance flags must be true, and each false one adds its own message.
        /// </summary>
        public static Models.ValidationResult ApprovazioneCheck(Pratica pratica) => new Models.ValidationResult(new List<Tuple<Func<bool>, string, string>>() {
            new Tuple<Func<bool>, string, string>(((pratica.AccContratto.NotNull()).And(() => pratica.AccContratto)), "accContratto", "Si prega di accettare le condizioni di contratto"),
            new Tuple<Func<bool>, string, string>(((pratica.AccPrivacy.NotNull()).And(() => pratica.AccPrivacy)), "accPrivacy", "Si prega di accettare l'informativa della privacy")
        });


        public static Models.ValidationResult AllCheck(Pratica pratica)
        {
            // nVoli is the flight count that CausaCheck compares with zero.
            var nVoli = pratica?.Voli.Count ?? 0;
            // The groups use distinct keys, so the And merges never meet a duplicate key.
            return AnagraficaCheck(pratica.Anagrafica)
                .And(CausaCheck(pratica, nVoli))
                .And(VoliCheck(pratica))
                .And(ApprovazioneCheck(pratica));
        }
        /// <summary>
        /// Codice pratica must pass Numeric, and the mail must pass IsValidEmail.
        /// </summary>
        public static Models.ValidationResult SearchCheck(string codPratica, string mail) => new Models.ValidationResult(new List<Tuple<Func<bool>, string, string>>() {
            new Tuple<Func<bool>, string, string>(codPratica.Numeric(), "codPratica", "Codice pratica non valido"),
            new Tuple<Func<bool>, string, string>(mail.IsValidEmail(), "mail", "Mail non valida")
        });
    }
}
