/*
 * Resolves enum members to stored values by reflection. DataValueAttribute tags a member with one
 * value per DeviceType, and each EnumExtensions.GetValue overload hands its enum to GetEnumValue,
 * which reads the member's field attributes. A DataValueAttribute matching the device type wins,
 * and the DefaultValueAttribute value applies only when the member has no DataValueAttribute at
 * all. For example, PolarityType.Inverted carries only DefaultValue("I"), so GetValue returns "I".
 */
using System;
using System.ComponentModel;
using System.Linq;
using Zalvimex.Core.Entities.HardwareConfigurations;
using Zalvimex.Core.Entities.NetworkConfigurations;

namespace Zalvimex.Core.Entities
{ 
    /// <summary>
    /// AllowMultiple lets one member carry a value per DeviceType; if two share a device type, the
    /// lookup returns whichever it meets first.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class DataValueAttribute : Attribute
    {
        public readonly DeviceType DeviceType;
        public readonly object Value;

        /// <summary>
        /// Value is boxed as object and GetEnumValue casts it back to T, so this string form suits
        /// the string-returning GetValue overloads.
        /// </summary>
        public DataValueAttribute(DeviceType deviceType, string value)
        {
            DeviceType = deviceType;
            Value = value;
        }

        /// <summary>
        /// This int form suits the overloads that read int, such as those returning int?.
        /// </summary>
        public DataValueAttribute(DeviceType deviceType, int value)
        {
            DeviceType = deviceType;
            Value = value;
        }

        public object GetValue()
        {
            return Value;
        }
    }

    public static class EnumExtensions
    {
        public static int? GetValue(this BaudRateType baudRateType)
        {
            return GetEnumValue<int, BaudRateType>(baudRateType);
        }

        public static int? GetValue(this EthSerialDelayType ethSerialDelayType)
        {
            return GetEnumValue<int, EthSerialDelayType>(ethSerialDelayType);
        }

        public static string GetValue(this EthSerialIntModeType ethSerialIntModeType)
        {
            return GetEnumValue<string, EthSerialIntModeType>(ethSerialIntModeType);
        }
        /// <summary>
        /// This is the only overload that forwards a DeviceType; every other overload looks up
        /// Scorelink1.
        /// </summary>
        public static string GetValue(this EthSerialModeType ethSerialModeType, DeviceType deviceType = DeviceType.Scorelink1)
        {
            return GetEnumValue<string, EthSerialModeType>(ethSerialModeType, deviceType);
        }

        public static string GetValue(this EthSerialStartCharType ethSerialStartCharType)
        {
            return GetEnumValue<string, EthSerialStartCharType>(ethSerialStartCharType);
        }

        public static string GetValue(this EthSerialStopCharType ethSerialStopCharType)
        {
            return GetEnumValue<string, EthSerialStopCharType>(ethSerialStopCharType);
        }

        public static string GetValue(this EthSerialLengthType ethSerialLengthType)
        {
            return GetEnumValue<string, EthSerialLengthType>(ethSerialLengthType);
        }

        public static int? GetValue(this InterfaceType interfaceType)
        {
            return GetEnumValue<int, InterfaceType>(interfaceType);
        }

        public static string GetValue(this PicDecodeType picDecodeType)
        {
            return GetEnumValue<string, PicDecodeType>(picDecodeType);
        }

        public static string GetValue(this PolarityType polarityType)
        {
            return GetEnumValue<string, PolarityType>(polarityType);
        }

        public static string GetValue(this SourceType sourceType)
        {
            return GetEnumValue<string, SourceType>(sourceType);
        }

        public static string GetValue(this DeviceSourceSelectionType sourceSelectionType)
        {
            return GetEnumValue<string, DeviceSourceSelectionType>(sourceSelectionType);
        }

        private static T GetEnumValue<T, E>(E enumVal, DeviceType deviceType =  DeviceType.Scorelink1) where E : Enum
        {
            // ToString yields the member name, so GetField finds the static field that holds the
            // member's attributes.
            var field = enumVal.GetType().GetField(enumVal.ToString());
            var attributes = field?.GetCustomAttributes(typeof(DataValueAttribute), false).Select(x => x as DataValueAttribute);

            // Once any DataValueAttribute exists, the DefaultValueAttribute is never consulted,
            // even if none matches deviceType.
            if (attributes.Any())
            {
                return (T) attributes?.FirstOrDefault(x => x.DeviceType == deviceType)?.Value;
            }

            var defaultAttributes = field?.GetCustomAttributes(typeof(DefaultValueAttribute), false).Select(x => x as DefaultValueAttribute);
            return (T)defaultAttributes?.FirstOrDefault()?.Value;
        }
    }
}
