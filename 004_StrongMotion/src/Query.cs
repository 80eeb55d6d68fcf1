using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using Utility;

namespace StrongMotion
{
    /// <summary>
    /// Looks stations and events up in the user's database (Utility.Database). SelectData names
    /// each column after its QueryItems key, and the keys are the property names of Station and
    /// Event, so a row maps onto them by name.
    /// </summary>
    public static class Query
    {
        /// <summary>
        /// How long before the given time an event's origin may lie: a record starts some time after
        /// the origin, by the travel time and the trigger.
        /// </summary>
        public static readonly TimeSpan EventTimeWindow = TimeSpan.FromMinutes(5);

        static readonly string[] StationItems = { "Code", "Name", "Latitude", "Longitude" };
        static readonly string[] EventItems = { "OriginTime", "Epicenter", "Latitude", "Longitude", "Depth", "Magnitude" };

        /// <summary>
        /// The default definition for "Station" or "Event": no file yet, each column named as its key,
        /// not referred to.
        /// </summary>
        public static Database Define(string kind)
        {
            var db = new Database();
            foreach (var key in kind == "Station" ? StationItems : kind == "Event" ? EventItems : new string[0])
                db.QueryItems[key] = key;
            return db;
        }

        /// <summary>
        /// The stations the where clause selects (written by the caller against the database's
        /// column names); empty when none match or the database is not set up.
        /// </summary>
        public static List<Station> InquireStations(Database db, string where)
        {
            var list = new List<Station>();
            DataTable dt = db.SelectData(where);
            if (dt == null) return list;
            foreach (DataRow row in dt.Rows) list.Add(FromRow<Station>(row));
            return list;
        }

        /// <summary>
        /// The events whose origin time lies within EventTimeWindow before the given time, nearest
        /// first. SelectData takes no parameters, so every row is read and the times compared here.
        /// </summary>
        public static List<Event> InquireEvents(Database db, DateTime time)
        {
            var list = new List<Event>();
            DataTable dt = db.SelectData();
            if (dt == null) return list;
            foreach (DataRow row in dt.Rows)
            {
                var ev = FromRow<Event>(row);
                if (ev.OriginTime <= time && ev.OriginTime >= time - EventTimeWindow) list.Add(ev);
            }
            list.Sort((a, b) => b.OriginTime.CompareTo(a.OriginTime));
            return list;
        }

        /// <summary>
        /// Sets each property named by a column. Empty cells leave the default; a number in a time
        /// column is an Excel serial date.
        /// </summary>
        static T FromRow<T>(DataRow row) where T : new()
        {
            var item = new T();
            foreach (DataColumn col in row.Table.Columns)
            {
                var prop = typeof(T).GetProperty(col.ColumnName);
                object value = row[col];
                if (prop == null || value == DBNull.Value) continue;
                if (prop.PropertyType == typeof(DateTime))
                    value = value is double ? DateTime.FromOADate((double)value) : Convert.ToDateTime(value, CultureInfo.InvariantCulture);
                else
                    value = Convert.ChangeType(value, prop.PropertyType, CultureInfo.InvariantCulture);
                prop.SetValue(item, value);
            }
            return item;
        }
    }
}
