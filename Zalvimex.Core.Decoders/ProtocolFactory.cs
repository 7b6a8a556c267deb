/*
 * Turns a VendorSport value into a newly built protocol object by searching per-vendor
 * registration tables, each of which maps VendorSport keys to a factory delegate. The static bag
 * is filled with every vendor table when the class is first used. Create walks the bag until a
 * table holds the key, then runs that table's delegate. Each call therefore gets its own protocol
 * and decoder, and callers share only the tables themselves.
 */
using Zalvimex.Core.Decoders.AllAmerican;
using Zalvimex.Core.Decoders.Alge;
using Zalvimex.Core.Decoders.Anatec;
using Zalvimex.Core.Decoders.Baybor;
using Zalvimex.Core.Decoders.Bertelle;
using Zalvimex.Core.Decoders.Bodet;
using Zalvimex.Core.Decoders.ColoradoTiming;
using Zalvimex.Core.Decoders.Colosseo;
using Zalvimex.Core.Decoders.Compulink;
using Zalvimex.Core.Decoders.Daktronics;
using Zalvimex.Core.Decoders.ElakEmk;
using Zalvimex.Core.Decoders.Electromech;
using Zalvimex.Core.Decoders.Eversan;
using Zalvimex.Core.Decoders.Fairplay;
using Zalvimex.Core.Decoders.Favero;
using Zalvimex.Core.Decoders.FarmTek;
using Zalvimex.Core.Decoders.Funtronix;
using Zalvimex.Core.Decoders.HamiltonDigital;
using Zalvimex.Core.Decoders.ICast;
using Zalvimex.Core.Decoders.LGR;
using Zalvimex.Core.Decoders.MacFinish;
using Zalvimex.Core.Decoders.MajorDisplay;
using Zalvimex.Core.Decoders.Mondo;
using Zalvimex.Core.Decoders.Nautronic;
using Zalvimex.Core.Decoders.Nisasport;
using Zalvimex.Core.Decoders.OES;
using Zalvimex.Core.Decoders.PIC55AA;
using Zalvimex.Core.Decoders.PannoneScore;
using Zalvimex.Core.Decoders.Prospecta;
using Zalvimex.Core.Decoders.Scoretec;
using Zalvimex.Core.Decoders.Skorled;
using Zalvimex.Core.Decoders.Spectrum;
using Zalvimex.Core.Decoders.ZalviMex;
using Zalvimex.Core.Decoders.Stramatel;
using Zalvimex.Core.Decoders.SwissTiming;
using Zalvimex.Core.Decoders.Tissot;
using Zalvimex.Core.Decoders.Trackman;
using Zalvimex.Core.Decoders.Uno;
using Zalvimex.Core.Decoders.UltraScore;
using Zalvimex.Core.Decoders.Varsity;
using Zalvimex.Core.Decoders.ViewAll;
using Zalvimex.Core.Decoders.Westerstrand;
using Zalvimex.Core.Entities;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Zalvimex.Core.Decoders.AtlasServisCZ;
using Zalvimex.Core.Decoders.BlueVane;
using Zalvimex.Core.Decoders.ESK;
using Zalvimex.Core.Decoders.HarrisTime;

namespace Zalvimex.Core.Decoders
{
    public static class ProtocolFactory
    {
        /// <summary>
        /// ConcurrentBag does not keep the order in which these tables were added, so Create
        /// searches them in no set order. A key should live in only one table, or which factory
        /// runs for it is not fixed. Create looks nowhere else, so a new vendor's table must be
        /// added here to be found.
        /// </summary>
        private static ConcurrentBag<Dictionary<VendorSport, Func<IProtocol>>> _protocolList = new ConcurrentBag<Dictionary<VendorSport, Func<IProtocol>>>
        {
            AlgeMapRegistrations.VendorCodes,
            AllAmericanMapRegistrations.VendorCodes,
            AnatecMapRegistrations.VendorCodes,
            BodetMapRegistrations.VendorCodes,
            ColoradoTimingMapRegistrations.VendorCodes,
            CompulinkMapRegistrations.VendorCodes,
            DaktronicsMapRegistrations.VendorCodes,
            ElectromechMapRegistrations.VendorCodes,            
            EversanMapRegistrations.VendorCodes,
            FairplayMapRegistrations.VendorCodes,
            FarmTekMapRegistrations.VendorCodes,
            FuntronixMapRegistrations.VendorCodes,
            HamiltonDigitalMapRegistrations.VendorCodes,
            MacFinishMapRegistrations.VendorCodes,
            NautronicMapRegistrations.VendorCodes,
            OESMapRegistrations.VendorCodes,
            PannoneScoreMapRegistrations.VendorCodes,
            Pic55AaMapRegistrations.VendorCodes,
            ScoretecMapRegistrations.VendorCodes,
            SpectrumMapRegistrations.VendorCodes,
            ZalviMexMapRegistrations.VendorCodes,
            StramatelMapRegistrations.VendorCodes,
            SwissTimingMapRegistrations.VendorCodes,
            TissotMapRegistrations.VendorCodes,
            UnoMapRegistrations.VendorCodes,
            VarsityMapRegistrations.VendorCodes,
            WesterstrandMapRegistrations.VendorCodes,
            FaveroMapRegistrations.VendorCodes,
            ViewAllMapRegistrations.VendorCodes,
            HarrisTimeMapRegistations.VendorCodes,
            BertelleMapRegistrations.VendorCodes,
            ElakEmkMapRegistrations.VendorCodes,
            MajorDisplayMapRegistrations.VendorCodes,
            MondoMapRegistrations.VendorCodes,
            SkoreledMapRegistrations.VendorCodes,
            LGRMapRegistrations.VendorCodes,
            ProspectaMapRegistrations.VendorCodes,
            NisaSportMapRegistrations.VendorCodes,
            ESKMapRegistrations.VendorCodes,
            AtlasServisCZMapRegistrations.VendorCodes,
            BlueVaneMapRegistrations.VendorCodes,
            ICastMapRegistrations.VendorCodes,

            UltraScoreMapRegistrations.VendorCodes,
            BayborMapRegistrations.VendorCodes,
            TrackmanMapRegistrations.VendorCodes,
            ColosseoMapRegistrations.VendorCodes
        };

        /// <summary>
        /// Returns null, the default for an interface, when no table holds the key, so the result
        /// must be checked before any framing is done with it.
        /// </summary>
        public static IProtocol Create(VendorSport vendorSport)
        {
            foreach (var vendorCodes in _protocolList)
            {
                // Checking ContainsKey before using the indexer avoids the KeyNotFoundException
                // the indexer throws for tables that lack the key. The stored delegate is invoked
                // rather than returned, so the caller gets a new instance and not a shared one.
                if (vendorCodes.ContainsKey(vendorSport))
                    return vendorCodes[vendorSport]();
            }

            return default(IProtocol);
        }
    }
}
