/*
 * Caches one UprawnieniaGrup per data server and model database name, behind a lazily created
 * shared instance. A cached set is rebuilt when it reports Przedawnione. The three-argument
 * overload reads one named group from that set.
 */
using System;
using System.Collections.Generic;
using MireMex.Model.Serwery;

namespace MireMex.Model.Struktura.Uprawnienia.Menadzer
{
    public class MenadzerUprawnien
    {
        private static MenadzerUprawnien _instance;

        public static MenadzerUprawnien Instance
        {
            get
            {
                return _instance ?? (_instance = new MenadzerUprawnien());
            }
        }

        private MenadzerUprawnien()
        {
            _uprawnienia = new Dictionary<ISerwerDanych,Dictionary<string,UprawnieniaGrup>>();
        }

        private Dictionary<ISerwerDanych, Dictionary<String, UprawnieniaGrup>> _uprawnienia;

        public UprawnieniaGrup PobierzUprawnienia(ISerwerDanych serwerDanych, String nazwaSqlBazyModelu)
        {
            if (!_uprawnienia.ContainsKey(serwerDanych))
                _uprawnienia.Add(serwerDanych, new Dictionary<string, UprawnieniaGrup>());

            if (!_uprawnienia[serwerDanych].ContainsKey(nazwaSqlBazyModelu))
                _uprawnienia[serwerDanych].Add(nazwaSqlBazyModelu, new UprawnieniaGrup(serwerDanych, nazwaSqlBazyModelu));
            else if (_uprawnienia[serwerDanych][nazwaSqlBazyModelu].Przedawnione)
                _uprawnienia[serwerDanych][nazwaSqlBazyModelu] = new UprawnieniaGrup (serwerDanych,nazwaSqlBazyModelu);

            return _uprawnienia[serwerDanych][nazwaSqlBazyModelu];
        }

        public UprawnieniaGrupy PobierzUprawnienia(ISerwerDanych serwerDanych, String nazwaSqlBazyModelu, String nazwaGrupy)
        {
            // Goes through the two-argument overload, so a stale set is refreshed before the group
            // is looked up by name.
            return PobierzUprawnienia(serwerDanych, nazwaSqlBazyModelu)[nazwaGrupy];
        }

        public void WyczyscUprawnienia()
        {
            // Drops the whole cache, so each later request builds new UprawnieniaGrup objects.
            _uprawnienia = new Dictionary<ISerwerDanych, Dictionary<string, UprawnieniaGrup>>();
        }
    }
}
