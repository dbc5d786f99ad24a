/*
 * Keeps the list of relay configurations as one JSON string under the local storage key
 * "gastronomies", mirrored in a static cache that every instance shares. When a secure key store
 * is given, API keys go there keyed by host and user, are blanked in the stored JSON and are
 * filled back in on each GetAll. Add, Remove and Delete each reload through GetAll, edit the list
 * and write it back through SetAll, which also replaces the cache.
 */
using System.Text.Json;
using Blazored.LocalStorage;
using Newtonsoft.Json;

namespace ValreFen.Components.Services;

public class GastronomyStorage
{
    private readonly ILocalStorageService _localStorage;

    private readonly ISecureKeyStorage? _secureKeyStorage;

    public bool IsSecureMode => _secureKeyStorage != null;

    public GastronomyStorage(ILocalStorageService localStorage, ISecureKeyStorage? secureKeyStorage = null)
    {
        _localStorage = localStorage;
        _secureKeyStorage = secureKeyStorage;
    }

    /// <summary>
    /// Static, so every instance sees the same list, which is whatever GetAll or SetAll last
    /// assigned, including the caller's own list object.
    /// </summary>
    static List<GastronomyConfiguration> Cache = new(); //use for caching locally;


    public async Task<List<GastronomyConfiguration>> GetAll()
    {
        var json = await _localStorage.GetItemAsStringAsync("gastronomies");
        if (string.IsNullOrEmpty(json))
        {
            Cache = [];
            return [];
        }
        Cache = JsonConvert.DeserializeObject<List<GastronomyConfiguration>>(json) ?? [];

        // Hydrate API Keys from SecureKeyStorage if available
        if (_secureKeyStorage != null)
        {
            foreach (var config in Cache)
            {
                var apiKey = _secureKeyStorage.GetApiKey(config.relay_host, config.relay_user);
                // A missing key becomes an empty string, so that entry looks unkeyed to later
                // api_key comparisons.
                config.api_key = apiKey ?? "";
            }
        }

        return Cache;
    }

    public async Task SetAll(List<GastronomyConfiguration> configs)
    {
        Cache = configs;

        List<GastronomyConfiguration> configsForStorage;

        // Store API Keys in SecureKeyStorage if available
        if (_secureKeyStorage != null)
        {
            foreach (var config in configs)
            {
                // Empty keys are skipped rather than removed, so a key already stored for that
                // host and user stays in the secure store.
                if (!string.IsNullOrEmpty(config.api_key))
                {
                    _secureKeyStorage.StoreApiKey(config.relay_host, config.relay_user, config.api_key);
                }
            }

            // Serialize with an empty api_key
            configsForStorage = configs.Select(c => new GastronomyConfiguration
            {
                relay_host = c.relay_host,
                relay_user = c.relay_user,
                api_key = ""
            }).ToList();
        }
        else
        {
            configsForStorage = configs;
        }

        var json = JsonConvert.SerializeObject(configsForStorage);
        await _localStorage.SetItemAsStringAsync("gastronomies", json);
    }

    public async Task<List<GastronomyConfiguration>> GetCached()
    {
        // An empty cache counts as not loaded, so an empty list triggers a storage read on every
        // call.
        if (Cache == null || Cache.Count == 0)
            return await GetAll();
        return Cache;
    }

    public async Task Remove(GastronomyConfiguration config)
    {
        var all = await GetAll();
        // Matching is by api_key, so every entry sharing that key is dropped, whatever its host or
        // user.
        all = all.Where(c => c.api_key != config.api_key).ToList();

        // Also remove from SecureKeyStorage if available
        if (_secureKeyStorage != null)
        {
            _secureKeyStorage.RemoveApiKey(config.relay_host, config.relay_user);
        }

        await SetAll(all);
    }

    public async Task Delete(string api_key)
    {
        var all = await GetAll();
        // Find the config before removing it so we can clean up SecureKeyStorage
        var configToDelete = all.FirstOrDefault(c => c.api_key == api_key);
        all = [.. all.Where(c => c.api_key != api_key)];

        // Also remove from SecureKeyStorage if available
        if (_secureKeyStorage != null && configToDelete != null)
        {
            // Only the first match's host and user are cleared from the secure store, though every
            // matching entry leaves the list.
            _secureKeyStorage.RemoveApiKey(configToDelete.relay_host, configToDelete.relay_user);
        }

        await SetAll(all);
    }

    public async Task Add(GastronomyConfiguration config)
    {
        var all = await GetAll();
        // An entry with the same api_key is replaced: adding key K for host B when host A already
        // holds K leaves only the B entry.
        all = all.Where(c => c.api_key != config.api_key).ToList();
        all.Add(config);
        await SetAll(all);
    }

    public async Task Add(string relay_host, string relay_user, string api_key)
    {
        var config = new GastronomyConfiguration
        {
            relay_host = relay_host,
            relay_user = relay_user,
            api_key = api_key
        };
        await Add(config);
    }

    public bool HasApiKey(string relay_host, string relay_user)
    {
        if (_secureKeyStorage != null)
            return _secureKeyStorage.GetApiKey(relay_host, relay_user) != null;
        
        // Without a secure store this reads only the cache, so it reflects the last GetAll or
        // SetAll rather than storage.
        return Cache.Any(c => c.relay_host == relay_host && c.relay_user == relay_user && !string.IsNullOrEmpty(c.api_key));
    }

    public void SetCurrentGastronomy(string relay_host, string relay_user, string gastroId)
    {
        // Does nothing when no secure store was given.
        _secureKeyStorage?.SetCurrentGastronomy(relay_host, relay_user, gastroId);
    }
}
