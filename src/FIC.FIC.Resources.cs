/*
 * Looks up localized text by id and language from a resource file embedded in the assembly. The
 * first lookup parses the whole file into a shared, case-insensitive dictionary, and later calls
 * only read from it. GetText falls back from the requested language to its base language, then to
 * "en", and finally to the id itself.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace DORBERIA.FIC
{
    public static class FICTextResources
    {
        #region Static Fields

        private const string DFT_LANGUAGE = "en";
        private const char LANGUAGE_SPCHAR = '-';
        private static Dictionary<string, _res> _resources = new Dictionary<string, _res>(StringComparer.OrdinalIgnoreCase);
        private static object _syncobj = new object();
        private static bool _loaded = false;

        #endregion

        #region Private Methods

        private static _res GetResource(string id)
        {
            // Checking the flag again inside the lock means that when several threads race on the
            // first call, only one of them runs Load.
            if (!_loaded)
                lock (_syncobj)
                    if (!_loaded)
                    {
                        Load();
                        _loaded = true;
                    }
            _res r;
            if (_resources.TryGetValue(id, out r))
                return r;
            else
                return null;
        }

        private static void Load()
        {
            var resourceName = typeof(FICTextResources).Namespace + ".fictxt.dat";
            using (Stream stm = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
            using (BinaryReader br = new BinaryReader(stm, Encoding.UTF8))
            {
                // The leading string and the 64-bit value are read and discarded, so the reader
                // stops at the first record.
                br.ReadString();
                new DateTime(br.ReadInt64());
                while (true)
                {
                    if (stm.Position >= stm.Length)
                        return;
                    var r = ParseRes(br.ReadString());
                    // If an id appears twice, the later record overwrites the earlier one.
                    _resources[r.Id] = r;
                }
            }
        }

        private static _res ParseRes(string s)
        {
            // The first segment is the id, and each later segment is a language/text pair. A pair
            // without the inner separator makes v[1] throw.
            var vals = s.Split('ª');
            _res r = new _res();
            r.Id = vals[0];
            r.Values = new Tuple<string, string>[vals.Length - 1];
            for (int i = 1; i < vals.Length; i++)
            {
                var v = vals[i].Split('«');
                r.Values[i - 1] = new Tuple<string, string>(v[0], v[1]);
            }
            return r;
        }
        #endregion

        #region Public Interface

        public static string GetText(string id)
        {
            return GetText(id, DFT_LANGUAGE);
        }

        public static string GetText(string id, string languageid)
        {
            _res r = GetResource(id);
            if (r == null)
                return id;
            foreach (var item in r.Values)
                if (string.Equals(languageid, item.Item1, StringComparison.OrdinalIgnoreCase))
                    return item.Item2;
            // A request for "en" that had no exact match gets no further fallback and returns the
            // id.
            if (string.Equals(languageid, DFT_LANGUAGE, StringComparison.OrdinalIgnoreCase))
                return id;
            var idx = languageid.IndexOf(LANGUAGE_SPCHAR);
            // For a request like "pt-BR", the text stored under "pt" is tried next. A leading '-'
            // gives idx 0, which skips this step.
            if (idx > 0)
            {
                var s = languageid.Substring(0, idx);
                foreach (var item in r.Values)
                    if (string.Equals(s, item.Item1, StringComparison.OrdinalIgnoreCase))
                        return item.Item2;
            }
            foreach (var item in r.Values)
                if (string.Equals(DFT_LANGUAGE, item.Item1, StringComparison.OrdinalIgnoreCase))
                    return item.Item2;
            return id;
        } 
        #endregion

        #region Private sub-classes
        private class _res
        {
            public string Id = string.Empty;

            public Tuple<string, string>[] Values;
        }
        #endregion

    }
}
