using System.Collections.Generic;
using Lib;

namespace MireMex.Managers { 
    /// <summary>
    /// Base for types that need translated user messages; the lookup is keyed by the runtime type,
    /// so subclasses get their own message set.
    /// </summary>
    public class MultilangClass
    {
        /// <summary>
        /// Per-instance cache; entries are never evicted, so a language switch after first use
        /// keeps the old text.
        /// </summary>
        Dictionary<string, string> langCache = new Dictionary<string, string>();

        /// <summary>
        /// Pobiera tłumaczenie dla danego id w domyśle resource z blabla.messages
        /// </summary>
        /// <param name="id"></param>
        /// <param name="args"></param>
        protected string Lang(string id, params object[] args) {
            // Not cached because the formatted result depends on args; a translation without
            // matching placeholders throws FormatException.
            return string.Format(MenadzerJezykow.Instance.GetMsg(GetType(), MenadzerJezykow.Typ.Messages, id), args);            
        }

        /// <summary>
        /// Pobiera tłumaczenie dla danego id w domyśle resource z blabla.messages z cache'owaniem
        /// </summary>
        /// <param name="id"></param>
        protected string Lang(string id) {
            // A null id throws ArgumentNullException from the dictionary.
            if (!langCache.ContainsKey(id))
                langCache.Add(id, MenadzerJezykow.Instance.GetMsg(GetType(), MenadzerJezykow.Typ.Messages, id));

            return langCache[id];
        }
   }
}
