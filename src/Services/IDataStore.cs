/*
 * Declares an asynchronous store for items of type T. Add, update and delete report success as a
 * bool, and lookups use string ids.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DravaTia.Services
{
    public interface IDataStore<T>
    {
        Task<bool> AddItemAsync(T item);
        Task<bool> UpdateItemAsync(T item);
        Task<bool> DeleteItemAsync(string id);
        Task<T> GetItemAsync(string id);
        Task<IEnumerable<T>> GetItemsAsync(bool forceRefresh = false);
    }
}
