/*
 * Keeps Pratica records in an in-memory list seeded with six sample entries, and serves them
 * through the IDataStore contract. Each operation runs at once on that list and returns an
 * already-completed task, and records are matched by their CodicePratica string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DravaTia.Models;

namespace DravaTia.Services
{
    public class MockDataStore : IDataStore<Pratica>
    {
        /// <summary>
        /// The one list every method reads and writes; order is insertion order, with updated
        /// records moved to the end.
        /// </summary>
        List<Pratica> items;

        public MockDataStore()
        {
            items = new List<Pratica>();
            // Each sample gets a fresh GUID string as its code, so codes differ between instances
            // and between runs.
            var mockItems = new List<Pratica>
            {
                new Pratica { CodicePratica = Guid.NewGuid().ToString(), Anagrafica = new Anagrafica {Nome = "Mario", Cognome = "Rossi", Mail = "m.rossi@mail.example" }, Note = "This is an item description." },
                new Pratica { CodicePratica = Guid.NewGuid().ToString(), Anagrafica = new Anagrafica {Nome = "Mario", Cognome = "Rossi", Mail = "m.rossi@mail.example" }, Note = "This is an item description."},
                new Pratica { CodicePratica = Guid.NewGuid().ToString(), Anagrafica = new Anagrafica {Nome = "Mario", Cognome = "Rossi", Mail = "m.rossi@mail.example" }, Note = "This is an item description."},
                new Pratica { CodicePratica = Guid.NewGuid().ToString(), Anagrafica = new Anagrafica {Nome = "Mario", Cognome = "Rossi", Mail = "m.rossi@mail.example" }, Note = "This is an item description."},
                new Pratica { CodicePratica = Guid.NewGuid().ToString(), Anagrafica = new Anagrafica {Nome = "Mario", Cognome = "Rossi", Mail = "m.rossi@mail.example" }, Note = "This is an item description."},
                new Pratica { CodicePratica = Guid.NewGuid().ToString() , Anagrafica = new Anagrafica {Nome = "Mario", Cognome = "Rossi", Mail = "m.rossi@mail.example" }, Note = "This is an item description."}
            };

            foreach (var item in mockItems)
            {
                items.Add(item);
            }
        }

        public async Task<bool> AddItemAsync(Pratica item)
        {
            // There is no check for an existing code, so adding the same code twice leaves two
            // entries.
            items.Add(item);

            return await Task.FromResult(true);
        }

        public async Task<bool> UpdateItemAsync(Pratica item)
        {
            // Only the first entry with the same code is removed, and the new object is appended
            // at the end. With no match, Remove gets null, removes nothing, and the item is still
            // added.
            var oldItem = items.Where((Pratica arg) => arg.CodicePratica == item.CodicePratica).FirstOrDefault();
            items.Remove(oldItem);
            items.Add(item);

            return await Task.FromResult(true);
        }

        public async Task<bool> DeleteItemAsync(string id)
        {
            // An unknown id leaves the list unchanged, yet the result is still true.
            var oldItem = items.Where((Pratica arg) => arg.CodicePratica == id).FirstOrDefault();
            items.Remove(oldItem);

            return await Task.FromResult(true);
        }

        public async Task<Pratica> GetItemAsync(string id)
        {
            return await Task.FromResult(items.FirstOrDefault(s => s.CodicePratica == id));
        }

        public async Task<IEnumerable<Pratica>> GetItemsAsync(bool forceRefresh = false)
        {
            // Returns the list itself, not a copy, and forceRefresh has no effect.
            return await Task.FromResult(items);
        }
    }
}
