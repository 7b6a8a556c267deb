/*
 * Turns an integer configuration id into a fully populated EthSerialConfiguration that carries a
 * mode, a delay, a start character, either a stop character or a length, and an int-mode value.
 * The id is cast to EhtSerialConfigurationType and looked up in a static dictionary, which pairs
 * each of the 24 supported members with a private factory method. The chosen factory builds a new
 * object and writes the requested key back onto it. The dictionary is filled once during type
 * initialization and is only read afterwards. An id without an entry ends in a
 * KeyNotFoundException rather than a fallback configuration.
 */
using System;
using System.Collections.Generic;
using Zalvimex.Core.Entities.NetworkConfigurations;
using Zalvimex.Core.HardwareLayer.Configurations;

namespace Zalvimex.Core.HardwareLayer.Builders
{
    /// <summary>
    /// Internal and static, so code in this assembly reaches the mappings only through
    /// GetConfiguration; every other member is a private helper.
    /// </summary>
    internal static class EthSerialConfigurationMappings
    {

        /// <summary>
        /// The collection initializer calls Add for each pair. A repeated key would throw
        /// ArgumentException inside the static initializer, and that would surface as a
        /// TypeInitializationException the first time the class is touched. Each value is a method
        /// group converted to the Func, so the table stores the means to build configurations
        /// rather than shared objects. A new EhtSerialConfigurationType member cannot be resolved
        /// until both a factory method and an entry in this list exist for it.
        /// </summary>
        private static readonly Dictionary<EhtSerialConfigurationType, Func<EhtSerialConfigurationType,EthSerialConfiguration>> _mappings = new Dictionary<EhtSerialConfigurationType, Func<EhtSerialConfigurationType, EthSerialConfiguration>>
        {
            {EhtSerialConfigurationType.MODE16_17_DELAY2_STRTCHR16_STPCHR17_INT4C, MODE16_17_DELAY2_STRTCHR16_STPCHR17_INT4C },
            {EhtSerialConfigurationType.MODE55aa_DELAY2_STRTCHR02_STPCHR04_INT4D, MODE55aa_DELAY2_STRTCHR02_STPCHR04_INT4D },
            {EhtSerialConfigurationType.MODEDELAY_DELAY2_STRTCHR02_STPCHR03_INT4C, MODEDELAY_DELAY2_STRTCHR02_STPCHR03_INT4C },
            {EhtSerialConfigurationType.MODEDELAY_DELAY2_STRTCHR04_STPCHR05_INT4C, MODEDELAY_DELAY2_STRTCHR04_STPCHR05_INT4C },
            {EhtSerialConfigurationType.MODEDELAY_DELAY3_STRTCHR01_STPCHR1D_INT4D, MODEDELAY_DELAY3_STRTCHR01_STPCHR1D_INT4D },
            {EhtSerialConfigurationType.MODEDELAY_DELAY3_STRTCHR02_STPCHR04_INT4C, MODEDELAY_DELAY3_STRTCHR02_STPCHR04_INT4C },
            {EhtSerialConfigurationType.MODEDELAY_DELAY1_STRTCHR02_STPCHR04_INT4C, MODEDELAY_DELAY1_STRTCHR02_STPCHR04_INT4C },
            {EhtSerialConfigurationType.MODEDELAY_DELAY3_STRTCHR02_STPCHR04_INT4D, MODEDELAY_DELAY3_STRTCHR02_STPCHR04_INT4D },
            {EhtSerialConfigurationType.MODEDELAY_DELAY3_STRTCHRFC_STPCHR20_INT4C, MODEDELAY_DELAY3_STRTCHRFC_STPCHR20_INT4C },
            {EhtSerialConfigurationType.MODEDELAY_DELAY3_STRTCHRFC_STPCHR20_INT4D, MODEDELAY_DELAY3_STRTCHRFC_STPCHR20_INT4D },
            {EhtSerialConfigurationType.MODEDELAY_DELAY6_STRTCHR02_STPCHR04_INT4D, MODEDELAY_DELAY6_STRTCHR02_STPCHR04_INT4D },
            {EhtSerialConfigurationType.MODEDELAY_DELAY8_STRTCHR02_STPCHR04_INT4D, MODEDELAY_DELAY8_STRTCHR02_STPCHR04_INT4D },
            {EhtSerialConfigurationType.MODED_F_DELAY2_STRTCHR02_STPCHR03_INT4D, MODED_F_DELAY2_STRTCHR02_STPCHR03_INT4D },
            {EhtSerialConfigurationType.MODED_F_DELAY2_STRTCHRAA_STPCHRAB_INT4D, MODED_F_DELAY2_STRTCHRAA_STPCHRAB_INT4D },
            {EhtSerialConfigurationType.MODESTARTEND_DELAY2_STRTCHR0D_STPCHR0A_INT4C, MODESTARTEND_DELAY2_STRTCHR0D_STPCHR0A_INT4C },
            {EhtSerialConfigurationType.MODESTARTEND_DELAY4_STRTCHR02_STPCHR0D_INT4C, MODESTARTEND_DELAY4_STRTCHR02_STPCHR0D_INT4C },
            {EhtSerialConfigurationType.MODESTARTLENGTH_DELAY2_STRTCHRFC_STPCHR20_INT4D, MODESTARTLENGTH_DELAY2_STRTCHRFC_STPCHR20_INT4D },
            {EhtSerialConfigurationType.MODEDELAY_DELAY2_STRTCHR04_STPCHR05_INT4D, MODEDELAY_DELAY2_STRTCHR04_STPCHR05_INT4D },
            {EhtSerialConfigurationType.MODESTARTLENGTH_DELAY2_STRTCHRFF_LENGTH19_INT4D, MODESTARTLENGTH_DELAY2_STRTCHRFF_LENGTH19_INT4D },
            {EhtSerialConfigurationType.MODESTARTLENGTH_DELAY2_STRTCHRFC_LENGTH20_INT4D, MODESTARTLENGTH_DELAY2_STRTCHRFC_LENGTH20_INT4D },
            {EhtSerialConfigurationType.MODESTARTLENGTH_DELAY2_STRTCHRFC_LENGTH20_INT4C, MODESTARTLENGTH_DELAY2_STRTCHRFC_LENGTH20_INT4C },
            {EhtSerialConfigurationType.MODEDELAY_DELAY5_STRTCHR02_STPCHR03_INT4D, MODEDELAY_DELAY5_STRTCHR02_STPCHR03_INT4D },
            {EhtSerialConfigurationType.MODEDELAY_DELAY5_STRTCHR02_STPCHR03_INT4C, MODEDELAY_DELAY5_STRTCHR02_STPCHR03_INT4C },
            {EhtSerialConfigurationType.MODEDELAY_DELAY50_STRTCHR02_STPCHR03_INT4D, MODEDELAY_DELAY50_STRTCHR02_STPCHR03_INT4D }

        };

        /// <summary>
        /// Resolves the id in two steps, a cast and a dictionary lookup. Every factory uses new, so
        /// each call returns a fresh object, and a caller that changes its result does not affect
        /// results handed out later.
        /// </summary>
        internal static EthSerialConfiguration GetConfiguration(int ehtSerialConfigurationId)
        {
            // Casting an int to an enum does not check that the value names a declared member, so
            // every integer passes this line; an undeclared value is caught only because it misses
            // the TryGetValue below.
            var key = (EhtSerialConfigurationType)ehtSerialConfigurationId;
            // TryGetValue does the lookup once and routes a miss to the single throw below, where
            // the message can include the caller's original id.
            if (_mappings.TryGetValue(key , out Func<EhtSerialConfigurationType,EthSerialConfiguration> value))
            {
                // The key is passed into the factory, so the EhtSerialConfigurationType on the
                // result always equals the type that was looked up instead of a value fixed inside
                // the factory.
                return value(key);
            }

            // The message shows the integer exactly as it was passed in, not an enum name, so the
            // failing value can be matched directly against the caller's data.
            throw new KeyNotFoundException($"Could not find EthSerialConfiguration for key {ehtSerialConfigurationId}");
        }

        /// <summary>
        /// Each factory assigns six properties, and the values follow the segments of its name.
        /// Here that gives mode _16_17, delay _2, start _16h, stop _17h and int mode _4Ch; this is
        /// the only factory that uses the _16_17 mode.
        /// </summary>
        private static EthSerialConfiguration MODE16_17_DELAY2_STRTCHR16_STPCHR17_INT4C(EhtSerialConfigurationType type)
        {
            // An object initializer, so any property not listed keeps whatever
            // EthSerialConfiguration itself leaves it at; EthSerialLengthType is not assigned by
            // this factory or by any other factory that sets a stop character.
            return new EthSerialConfiguration
            {
                EhtSerialConfigurationType = type,
                EthSerialModeType = EthSerialModeType._16_17,
                EthSerialDelayType = EthSerialDelayType._2,
                EthSerialStartCharType = EthSerialStartCharType._16h,
                EthSerialStopCharType = EthSerialStopCharType._17h,
                EthSerialIntModeType = EthSerialIntModeType._4Ch
            };
        }


        /// <summary>
        /// The only factory with mode _55AA. Its start _02h, stop _04h and int mode _4Dh match
        /// MODEDELAY_DELAY3_STRTCHR02_STPCHR04_INT4D, so the two results differ in mode, delay and
        /// stamped type only.
        /// </summary>
        private static EthSerialConfiguration MODE55aa_DELAY2_STRTCHR02_STPCHR04_INT4D(EhtSerialConfigurationType type)
        {
            return new EthSerialConfiguration
            {
                EhtSerialConfigurationType = type,
                EthSerialModeType = EthSerialModeType._55AA,
                EthSerialDelayType = EthSerialDelayType._2,
                EthSerialStartCharType = EthSerialStartCharType._02h,
                EthSerialStopCharType = EthSerialStopCharType._04h,
                EthSerialIntModeType = EthSerialIntModeType._4Dh
            };
        }

        /// <summary>
        /// A Delay-mode factory with start _02h and stop _03h at delay _2; the DELAY5 and DELAY50
        /// factories further down use the same start and stop characters with other delays.
        /// </summary>
        private static EthSerialConfiguration MODEDELAY_DELAY2_STRTCHR02_STPCHR03_INT4C(EhtSerialConfigurationType type)
        {
            return new EthSerialConfiguration
            {
                EhtSerialConfigurationType = type,
                EthSerialModeType = EthSerialModeType.Delay,
                EthSerialDelayType = EthSerialDelayType._2,
                EthSerialStartCharType = EthSerialStartCharType._02h,
                EthSerialStopCharType = EthSerialStopCharType._03h,
                EthSerialIntModeType = EthSerialIntModeType._4Ch
            };
        }


        /// <summary>
        /// Start _04h and stop _05h; MODEDELAY_DELAY2_STRTCHR04_STPCHR05_INT4D builds the same
        /// object except for int mode _4Dh in place of _4Ch.
        /// </summary>
        private static EthSerialConfiguration MODEDELAY_DELAY2_STRTCHR04_STPCHR05_INT4C(EhtSerialConfigurationType type)
        {
            return new EthSerialConfiguration
            {
                EhtSerialConfigurationType = type,
                EthSerialModeType = EthSerialModeType.Delay,
                EthSerialDelayType = EthSerialDelayType._2,
                EthSerialStartCharType = EthSerialStartCharType._04h,
                EthSerialStopCharType = EthSerialStopCharType._05h,
                EthSerialIntModeType = EthSerialIntModeType._4Ch
            };
        }


        /// <summary>
        /// The only factory that uses start _01h and stop _1dh, paired with delay _3 and int mode
        /// _4Dh.
        /// </summary>
        private static EthSerialConfiguration MODEDELAY_DELAY3_STRTCHR01_STPCHR1D_INT4D(EhtSerialConfigurationType type)
        {
            return new EthSerialConfiguration
            {
                EhtSerialConfigurationType = type,
                EthSerialModeType = EthSerialModeType.Delay,
                EthSerialDelayType = EthSerialDelayType._3,
                EthSerialStartCharType = EthSerialStartCharType._01h,
                EthSerialStopCharType = EthSerialStopCharType._1dh,
                EthSerialIntModeType = EthSerialIntModeType._4Dh
            };
        }


        /// <summary>
        /// Start _02h with stop _04h is shared by five factories: this one, its _4Dh twin, and the
        /// DELAY1, DELAY6 and DELAY8 ones. Across them only the delay and the int mode vary.
        /// </summary>
        private static EthSerialConfiguration MODEDELAY_DELAY3_STRTCHR02_STPCHR04_INT4C(EhtSerialConfigurationType type)
        {
            return new EthSerialConfiguration
            {
                EhtSerialConfigurationType = type,
                EthSerialModeType = EthSerialModeType.Delay,
                EthSerialDelayType = EthSerialDelayType._3,
                EthSerialStartCharType = EthSerialStartCharType._02h,
                EthSerialStopCharType = EthSerialStopCharType._04h,
                EthSerialIntModeType = EthSerialIntModeType._4Ch
            };
        }


        /// <summary>
        /// The only factory with delay _1; apart from that, it matches
        /// MODEDELAY_DELAY3_STRTCHR02_STPCHR04_INT4C.
        /// </summary>
        private static EthSerialConfiguration MODEDELAY_DELAY1_STRTCHR02_STPCHR04_INT4C(EhtSerialConfigurationType type)
        {
            return new EthSerialConfiguration
            {
                EhtSerialConfigurationType = type,
                EthSerialModeType = EthSerialModeType.Delay,
                EthSerialDelayType = EthSerialDelayType._1,
                EthSerialStartCharType = EthSerialStartCharType._02h,
                EthSerialStopCharType = EthSerialStopCharType._04h,
                EthSerialIntModeType = EthSerialIntModeType._4Ch
            };
        }


        /// <summary>
        /// Int-mode _4Dh counterpart of the DELAY3 _02h/_04h factory above. Both are separate
        /// dictionary keys, and their objects differ only in int mode and stamped type.
        /// </summary>
        private static EthSerialConfiguration MODEDELAY_DELAY3_STRTCHR02_STPCHR04_INT4D(EhtSerialConfigurationType type)
        {
            return new EthSerialConfiguration
            {
                EhtSerialConfigurationType = type,
                EthSerialModeType = EthSerialModeType.Delay,
                EthSerialDelayType = EthSerialDelayType._3,
                EthSerialStartCharType = EthSerialStartCharType._02h,
                EthSerialStopCharType = EthSerialStopCharType._04h,
                EthSerialIntModeType = EthSerialIntModeType._4Dh
            };
        }


        /// <summary>
        /// Start _fch with stop _20h at delay _3 and int mode _4Ch; the same start and stop pair
        /// reappears in Start_Length mode in MODESTARTLENGTH_DELAY2_STRTCHRFC_STPCHR20_INT4D.
        /// </summary>
        private static EthSerialConfiguration MODEDELAY_DELAY3_STRTCHRFC_STPCHR20_INT4C(EhtSerialConfigurationType type)
        {
            return new EthSerialConfiguration
            {
                EhtSerialConfigurationType = type,
                EthSerialModeType = EthSerialModeType.Delay,
                EthSerialDelayType = EthSerialDelayType._3,
                EthSerialStartCharType = EthSerialStartCharType._fch,
                EthSerialStopCharType = EthSerialStopCharType._20h,
                EthSerialIntModeType = EthSerialIntModeType._4Ch
            };
        }


        /// <summary>
        /// Int-mode _4Dh counterpart of the factory directly above; every other value is the same.
        /// </summary>
        private static EthSerialConfiguration MODEDELAY_DELAY3_STRTCHRFC_STPCHR20_INT4D(EhtSerialConfigurationType type)
        {
            return new EthSerialConfiguration
            {
                EhtSerialConfigurationType = type,
                EthSerialModeType = EthSerialModeType.Delay,
                EthSerialDelayType = EthSerialDelayType._3,
                EthSerialStartCharType = EthSerialStartCharType._fch,
                EthSerialStopCharType = EthSerialStopCharType._20h,
                EthSerialIntModeType = EthSerialIntModeType._4Dh
            };
        }


        /// <summary>
        /// The only factory with delay _6; start, stop and int mode match the DELAY3 _4Dh variant.
        /// </summary>
        private static EthSerialConfiguration MODEDELAY_DELAY6_STRTCHR02_STPCHR04_INT4D(EhtSerialConfigurationType type)
        {
            return new EthSerialConfiguration
            {
                EhtSerialConfigurationType = type,
                EthSerialModeType = EthSerialModeType.Delay,
                EthSerialDelayType = EthSerialDelayType._6,
                EthSerialStartCharType = EthSerialStartCharType._02h,
                EthSerialStopCharType = EthSerialStopCharType._04h,
                EthSerialIntModeType = EthSerialIntModeType._4Dh
            };
        }


        /// <summary>
        /// The only factory with delay _8; apart from the delay, it is the same as the DELAY6
        /// factory above.
        /// </summary>
        private static EthSerialConfiguration MODEDELAY_DELAY8_STRTCHR02_STPCHR04_INT4D(EhtSerialConfigurationType type)
        {
            return new EthSerialConfiguration
            {
                EhtSerialConfigurationType = type,
                EthSerialModeType = EthSerialModeType.Delay,
                EthSerialDelayType = EthSerialDelayType._8,
                EthSerialStartCharType = EthSerialStartCharType._02h,
                EthSerialStopCharType = EthSerialStopCharType._04h,
                EthSerialIntModeType = EthSerialIntModeType._4Dh
            };
        }


        /// <summary>
        /// One of two Delay_Framing factories. Both use delay _2 and int mode _4Dh, and this one
        /// uses start _02h and stop _03h.
        /// </summary>
        private static EthSerialConfiguration MODED_F_DELAY2_STRTCHR02_STPCHR03_INT4D(EhtSerialConfigurationType type)
        {
            return new EthSerialConfiguration
            {
                EhtSerialConfigurationType = type,
                EthSerialModeType = EthSerialModeType.Delay_Framing,
                EthSerialDelayType = EthSerialDelayType._2,
                EthSerialStartCharType = EthSerialStartCharType._02h,
                EthSerialStopCharType = EthSerialStopCharType._03h,
                EthSerialIntModeType = EthSerialIntModeType._4Dh
            };
        }


        /// <summary>
        /// The other Delay_Framing factory. It differs from the one above only in its start _aah
        /// and stop _abh, which no other factory uses.
        /// </summary>
        private static EthSerialConfiguration MODED_F_DELAY2_STRTCHRAA_STPCHRAB_INT4D(EhtSerialConfigurationType type)
        {
            return new EthSerialConfiguration
            {
                EhtSerialConfigurationType = type,
                EthSerialModeType = EthSerialModeType.Delay_Framing,
                EthSerialDelayType = EthSerialDelayType._2,
                EthSerialStartCharType = EthSerialStartCharType._aah,
                EthSerialStopCharType = EthSerialStopCharType._abh,
                EthSerialIntModeType = EthSerialIntModeType._4Dh
            };
        }


        /// <summary>
        /// One of two Start_End factories. Here _0dh is the start and _0ah is the stop, while the
        /// DELAY4 Start_End factory uses _0dh as its stop; each value comes from its own enum,
        /// EthSerialStartCharType or EthSerialStopCharType.
        /// </summary>
        private static EthSerialConfiguration MODESTARTEND_DELAY2_STRTCHR0D_STPCHR0A_INT4C(EhtSerialConfigurationType type)
        {
            return new EthSerialConfiguration
            {
                EhtSerialConfigurationType = type,
                EthSerialModeType = EthSerialModeType.Start_End,
                EthSerialDelayType = EthSerialDelayType._2,
                EthSerialStartCharType = EthSerialStartCharType._0dh,
                EthSerialStopCharType = EthSerialStopCharType._0ah,
                EthSerialIntModeType = EthSerialIntModeType._4Ch
            };
        }


        /// <summary>
        /// The only factory with delay _4; it pairs start _02h with stop _0dh in Start_End mode and
        /// int mode _4Ch.
        /// </summary>
        private static EthSerialConfiguration MODESTARTEND_DELAY4_STRTCHR02_STPCHR0D_INT4C(EhtSerialConfigurationType type)
        {
            return new EthSerialConfiguration
            {
                EhtSerialConfigurationType = type,
                EthSerialModeType = EthSerialModeType.Start_End,
                EthSerialDelayType = EthSerialDelayType._4,
                EthSerialStartCharType = EthSerialStartCharType._02h,
                EthSerialStopCharType = EthSerialStopCharType._0dh,
                EthSerialIntModeType = EthSerialIntModeType._4Ch
            };
        }


        /// <summary>
        /// Start_Length mode with a stop character. Unlike the LENGTH19 and LENGTH20 factories, it
        /// assigns EthSerialStopCharType and leaves EthSerialLengthType unassigned.
        /// </summary>
        private static EthSerialConfiguration MODESTARTLENGTH_DELAY2_STRTCHRFC_STPCHR20_INT4D(EhtSerialConfigurationType type)
        {
            return new EthSerialConfiguration
            {
                EhtSerialConfigurationType = type,
                EthSerialModeType = EthSerialModeType.Start_Length,
                EthSerialDelayType = EthSerialDelayType._2,
                EthSerialStartCharType = EthSerialStartCharType._fch,
                EthSerialStopCharType = EthSerialStopCharType._20h,
                EthSerialIntModeType = EthSerialIntModeType._4Dh
            };
        }


        /// <summary>
        /// Its entry sits among the Start_Length ones in the dictionary, but that position has no
        /// effect, because lookups go by key alone. This is the _4Dh twin of the _04h/_05h delay-_2
        /// factory.
        /// </summary>
        private static EthSerialConfiguration MODEDELAY_DELAY2_STRTCHR04_STPCHR05_INT4D(EhtSerialConfigurationType type)
        {
            return new EthSerialConfiguration
            {
                EhtSerialConfigurationType = type,
                EthSerialModeType = EthSerialModeType.Delay,
                EthSerialDelayType = EthSerialDelayType._2,
                EthSerialStartCharType = EthSerialStartCharType._04h,
                EthSerialStopCharType = EthSerialStopCharType._05h,
                EthSerialIntModeType = EthSerialIntModeType._4Dh
            };
        }


        /// <summary>
        /// Assigns EthSerialLengthType _19 in place of a stop character, so EthSerialStopCharType
        /// stays unassigned; start _ffh appears only in this factory.
        /// </summary>
        private static EthSerialConfiguration MODESTARTLENGTH_DELAY2_STRTCHRFF_LENGTH19_INT4D(EhtSerialConfigurationType type)
        {
            return new EthSerialConfiguration
            {
                EhtSerialConfigurationType = type,
                EthSerialModeType = EthSerialModeType.Start_Length,
                EthSerialDelayType = EthSerialDelayType._2,
                EthSerialStartCharType = EthSerialStartCharType._ffh,
                EthSerialLengthType = EthSerialLengthType._19,
                EthSerialIntModeType = EthSerialIntModeType._4Dh
            };
        }


        /// <summary>
        /// Uses the same start _fch as the Start_Length factory with a stop character, but sets
        /// length _20 instead and leaves EthSerialStopCharType unassigned.
        /// </summary>
        private static EthSerialConfiguration MODESTARTLENGTH_DELAY2_STRTCHRFC_LENGTH20_INT4D(EhtSerialConfigurationType type)
        {
            return new EthSerialConfiguration
            {
                EhtSerialConfigurationType = type,
                EthSerialModeType = EthSerialModeType.Start_Length,
                EthSerialDelayType = EthSerialDelayType._2,
                EthSerialStartCharType = EthSerialStartCharType._fch,
                EthSerialLengthType = EthSerialLengthType._20,
                EthSerialIntModeType = EthSerialIntModeType._4Dh
            };
        }


        /// <summary>
        /// Int-mode _4Ch twin of the LENGTH20 factory above; mode, delay, start and length are the
        /// same.
        /// </summary>
        private static EthSerialConfiguration MODESTARTLENGTH_DELAY2_STRTCHRFC_LENGTH20_INT4C(EhtSerialConfigurationType type)
        {
            return new EthSerialConfiguration
            {
                EhtSerialConfigurationType = type,
                EthSerialModeType = EthSerialModeType.Start_Length,
                EthSerialDelayType = EthSerialDelayType._2,
                EthSerialStartCharType = EthSerialStartCharType._fch,
                EthSerialLengthType = EthSerialLengthType._20,
                EthSerialIntModeType = EthSerialIntModeType._4Ch
            };
        }


        /// <summary>
        /// Delay _5 with start _02h, stop _03h and int mode _4Dh; only the delay separates it from
        /// MODEDELAY_DELAY50_STRTCHR02_STPCHR03_INT4D.
        /// </summary>
        private static EthSerialConfiguration MODEDELAY_DELAY5_STRTCHR02_STPCHR03_INT4D(EhtSerialConfigurationType type)
        {
            return new EthSerialConfiguration
            {
                EhtSerialConfigurationType = type,
                EthSerialModeType = EthSerialModeType.Delay,
                EthSerialDelayType = EthSerialDelayType._5,
                EthSerialStartCharType = EthSerialStartCharType._02h,
                EthSerialStopCharType = EthSerialStopCharType._03h,
                EthSerialIntModeType = EthSerialIntModeType._4Dh
            };
        }


        /// <summary>
        /// Same as the factory above except for int mode _4Ch, so both DELAY5 variants can be
        /// chosen by id.
        /// </summary>
        private static EthSerialConfiguration MODEDELAY_DELAY5_STRTCHR02_STPCHR03_INT4C(EhtSerialConfigurationType type)
        {
            return new EthSerialConfiguration
            {
                EhtSerialConfigurationType = type,
                EthSerialModeType = EthSerialModeType.Delay,
                EthSerialDelayType = EthSerialDelayType._5,
                EthSerialStartCharType = EthSerialStartCharType._02h,
                EthSerialStopCharType = EthSerialStopCharType._03h,
                EthSerialIntModeType = EthSerialIntModeType._4Ch
            };
        }


        /// <summary>
        /// The delay written here is _50, the member whose value is 7.
        /// </summary>
        private static EthSerialConfiguration MODEDELAY_DELAY50_STRTCHR02_STPCHR03_INT4D(EhtSerialConfigurationType type)
        {
            // Apart from the delay, this matches the DELAY5 _4Dh factory. Like every factory here,
            // it returns a new instance per call, so no caller shares an object with another.
            return new EthSerialConfiguration
            {
                EhtSerialConfigurationType = type,
                EthSerialModeType = EthSerialModeType.Delay,
                EthSerialDelayType = EthSerialDelayType._50,
                EthSerialStartCharType = EthSerialStartCharType._02h,
                EthSerialStopCharType = EthSerialStopCharType._03h,
                EthSerialIntModeType = EthSerialIntModeType._4Dh
            };
        }
    }
}
