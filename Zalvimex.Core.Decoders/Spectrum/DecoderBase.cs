/*
 * Provides the base for Spectrum sport decoders: it creates one sport object of type T when a
 * decoder is built and offers two helpers that turn a raw Spectrum data byte into a display
 * character. The basketball and football decoders below fill that one object on each decode and
 * return it. Every call therefore hands back the same instance with its fields overwritten.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Spectrum
{
    public class DecoderBase<T> : DecoderCommon where T: Sport, new()
    {
        protected readonly T Sport;

        protected DecoderBase()
        {
           Sport = new T();
        }

        /// <summary>
        ///     Convert Spectrum DATA to human readable
        /// </summary>
        /// <param name="d">Data</param>
        /// <returns>Character</returns>
        protected char SpectrumAscii(byte d)
        {
            var x = ' ';
            try
            {
                // Clearing the top bit makes bytes such as 0xB5 and 0x35 give the same character
                // before Ascii maps it.
                x = Ascii((byte) (d & 127));
                if (x == ':')
                {
                    x = ' ';
                }
            }
            catch (System.Exception exc)
            {
                Debug.Print($"ProtocolDecoders.Spectrum_ascii: {exc.Message}");
            }
            // If Ascii throws, the character stays a blank, so a bad byte shows as empty and the
            // decode goes on.
            return x;
        }

        /// <summary>
        ///     Convert Spectrum Data to human readable
        /// </summary>
        /// <param name="d">Data</param>
        /// <returns>String representation</returns>
        protected static char SpectrumAscii2(byte d)
        {
            var x = ' ';
            try
            {
                x = Ascii((byte) (d & 127));
                if (x == 'F')
                {
                    x = ' ';
                }
                if (x == ':')
                {
                    x = ' ';
                }
            }
            catch (System.Exception exc)
            {
                Debug.Print($"ProtocolDecoders.Spectrum_ascii: {exc.Message}");
            }
            return x;
        }
    }
}
