/*
 * Holds a value converter that stores DateTime values in UTC and marks values read back as Utc
 * kind.
 */
using System;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace GALREVAN.Framework.DB.EntityConverters
{
    public static class EntityConverter
    {
        public static readonly ValueConverter<DateTime, DateTime> DateTimeConversionToUtcKind =
            new ValueConverter<DateTime, DateTime>(v => v.ToUniversalTime(), v => DateTime.SpecifyKind(v, DateTimeKind.Utc));
    }
}
