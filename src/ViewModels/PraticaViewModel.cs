/*
 * Backs a form for editing a Pratica: it splits the stored delay in minutes into hours and
 * minutes, tracks the chosen cause and flight count, and builds the flight list. The constructor
 * takes the cause list and texts from a preloaded WebContent, and Reset starts over with a blank
 * Pratica. The delay setters write straight into the Pratica, so it must be non-null before they
 * run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DravaTia.Models;
using DravaTia.Services;
using DravaTia.Utils;
using Xamarin.Forms;

namespace DravaTia.ViewModels
{
    public class PraticaViewModel : BaseViewModel
    {
        public Pratica Pratica
        {
            get => pratica;
            set => SetProperty(ref this.pratica, value);
        }

        public int OreRitardo
        {
            // Hours and minutes share Pratica.MinutiRitardo; for example 125 reads as 2 hours and
            // 5 minutes.
            get => pratica.MinutiRitardo / 60;
            set
            {
                // Keeps the minute part: from 125, setting 3 hours gives 5 + 180 = 185.
                pratica.MinutiRitardo = pratica.MinutiRitardo % 60 + value * 60;
                OnPropertyChanged(nameof(OreRitardo));
            }
        }

        public int MinutiRitardo
        {
            get => pratica.MinutiRitardo % 60;
            set
            {
                // Keeps the whole hours: from 185, setting 30 minutes gives 180 + 30 = 210.
                pratica.MinutiRitardo = pratica.MinutiRitardo / 60 * 60 + value;
                OnPropertyChanged(nameof(MinutiRitardo));
            }
        }

        public int GiorniRitardo
        {
            get => pratica.GiorniRitardo;
            set
            {
                pratica.GiorniRitardo = value;
                OnPropertyChanged(nameof(GiorniRitardo));
            }
        }

        public IList<Causa> Cause
        {
            get => cause;
            set => SetProperty(ref this.cause, value);
        }

        /// <summary>
        /// Both lists are rebuilt from cause on every read: _B causes go to CauseBagaglio, all
        /// others to CauseMain.
        /// </summary>
        public IList<Causa> CauseMain { get => cause.Where(x => x.NumeroVoli != NumeroVoliType._B).ToList(); }
        public IList<Causa> CauseBagaglio { get => cause.Where(x => x.NumeroVoli == NumeroVoliType._B).ToList(); }

        public Causa Causa
        {
            get => causa;
            set
            {
                // A cause whose NumeroVoli is not _N forces one flight, while an _N cause keeps
                // the current count; this runs before the cause is stored.
                NumeroVoli = value.NumeroVoli != NumeroVoliType._N ? 1 : numeroVoli;
                causa = value;


                // Also stores the choice on the Pratica; IsNVoli is announced first, then Causa,
                // and nothing is raised if the Pratica already holds this cause.
                SetProperty(ref this.pratica.causa, value, onChanged: () =>
                        {
                            OnPropertyChanged(nameof(IsNVoli));
                        });
            }
        }

        public Causa CausaBagaglio
        {
            get => causaBagaglio;
            set
            {
                NumeroVoli = value.NumeroVoli != NumeroVoliType._N ? 1 : numeroVoli;
                causaBagaglio = value;


                // Writes into the same Pratica causa field as Causa, so the Pratica holds
                // whichever of the two was set last.
                SetProperty(ref this.pratica.causa, value, onChanged: () =>
                {
                    OnPropertyChanged(nameof(IsNVoli));
                });
            }
        }


        public int NumeroVoli
        {
            get => numeroVoli;
            set => SetProperty(ref numeroVoli, value);
        }

        /// <summary>
        /// False when no cause is chosen.
        /// </summary>
        public bool IsNVoli => Pratica.Causa?.IsNVoli ?? false;

        public List<Volo> GeneraVoli()
        {
            Func<int, Volo> generator;
            // More than one flight gives entries with IsNVoli set; one flight gives a single entry
            // flagged VoloDisagiato.
            if (numeroVoli > 1)
            {
                generator = (x) => new Volo { ProgrVolo = x + 1, IsNVoli = true };
            }
            else
            {
                generator = (x) => new Volo { ProgrVolo = x + 1, VoloDisagiato = true, IsNVoli = false };
            }


            // ProgrVolo counts from 1, so three flights give 1, 2, 3, and a count of 0 yields an
            // empty list; the list also replaces Pratica.Voli.
            List<Volo> voli = new List<Volo>(Enumerable.Range(0, numeroVoli).Select(generator));
            Pratica.Voli = voli;
            return voli;
        }

        public string CondizioniContrattuali { get; set; }
        public string InformativaPrivacy { get; set; }

        public PraticaViewModel(WebContent webContent, Pratica item = null)
        {
            if (item == null) item = new Pratica();

            this.Pratica = item;
            this.Cause = webContent.Cause;
            this.CondizioniContrattuali = webContent.CondizioniContrattuali;
            this.InformativaPrivacy = webContent.InformativaPrivacy;
            
            this.NumeroVoli = 0;
        }

        public void Reset()
        {
            // causa and numeroVoli are then cleared on the fields, raising no PropertyChanged; the
            // delay setters zero MinutiRitardo on the new Pratica and announce both parts.
            this.Pratica = new Pratica();
            this.causa = null;
            this.numeroVoli = 0;
            this.OreRitardo = 0;
            this.MinutiRitardo = 0;
        }

        public bool IsOreMinutiRitardoVisible
        {
            get => isOreMinutiRitardoVisible;
            set => SetProperty(ref isOreMinutiRitardoVisible, value);
        }

        public bool IsGiorniRitardoVisible
        {
            get => isGiorniRitardoVisible;
            set => SetProperty(ref isGiorniRitardoVisible, value);
        }

        public bool IsCausaBagaglioVisible
        {
            get => isCausaBagaglioVisible;
            set => SetProperty(ref isCausaBagaglioVisible, value);
        }

        public bool IsRitardoVisible
        {
            get => isRitardoVisible;
            set => SetProperty(ref isRitardoVisible, value);
        }

        /// <summary>
        /// Each read builds a new ImageSource from an embedded resource in this assembly.
        /// </summary>
        public ImageSource Step1 => ImageSource.FromResource("DravaTia.1.png", typeof(PraticaViewModel).GetTypeInfo().Assembly);
        public ImageSource Step2 => ImageSource.FromResource("DravaTia.2.png", typeof(PraticaViewModel).GetTypeInfo().Assembly);
        public ImageSource Step3 => ImageSource.FromResource("DravaTia.3.png", typeof(PraticaViewModel).GetTypeInfo().Assembly);
        public ImageSource Step4 => ImageSource.FromResource("DravaTia.4.png", typeof(PraticaViewModel).GetTypeInfo().Assembly);

        /// <summary>
        /// A null Pratica counts as an empty note.
        /// </summary>
        public bool IsNoteNonEmpty => (Pratica?.Note.Length ?? 0) != 0;

        /// <summary>
        /// Choice ranges are 0 to 999 hours and 0 to 59 minutes, and days reuse the hour range;
        /// each read builds a new list.
        /// </summary>
        public IList<int> OreList => Enumerable.Range(0, 1000).ToList();
        public IList<int> MinutiList => Enumerable.Range(0, 60).ToList();
        public IList<int> GiorniList => OreList;

        #region Campi privati
        private Pratica pratica;
        private IList<Causa> cause;
        private Causa causa;
        private int numeroVoli;
        /// <summary>
        /// The hours-and-minutes and delay blocks start visible; days and CausaBagaglio start
        /// hidden.
        /// </summary>
        private bool isOreMinutiRitardoVisible = true;
        private bool isGiorniRitardoVisible;
        private bool isCausaBagaglioVisible;
        private bool isRitardoVisible = true;
        private Causa causaBagaglio;
        #endregion
    }
}
