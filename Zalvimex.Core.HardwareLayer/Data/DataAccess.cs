/*
 * Reads vendor, sport, event-type, special-instruction and configuration rows from a SQLite file
 * kept next to the application binaries. The static constructor runs InitializeDatabase once,
 * before any member is used, and creates the file from a SQL script if it does not exist. Each
 * lookup builds a SQL string and a row-mapping delegate and passes both to Query. Query opens a
 * fresh connection per call, maps every row in result order and disposes the connection.
 * Single-row lookups take the first mapped row; some return null when no row matches and others
 * throw.
 */
using Microsoft.Data.Sqlite;
using Zalvimex.Core.Entities;
using Zalvimex.Core.Decoders.Utilities;
using Zalvimex.Core.Entities.DataAccessObjects;

namespace Zalvimex.Core.HardwareLayer.Data;

internal static class DataAccess
{
    const string DATABASE_NAME = "ZalvimexCoreConfiguration.db";
    const string SCRIPTS_URL = "Scripts/Scripts.txt";

    /// <summary>
    /// Runs once per process, before the first DataAccess member is used. If it throws, every later
    /// use of the class fails with TypeInitializationException.
    /// </summary>
    static DataAccess() => InitializeDatabase();
    
    internal static void InitializeDatabase()
    {
        var dbPath = Path.Combine(AppContext.BaseDirectory, DATABASE_NAME) ?? "";

        // An existing file is used as it is, whatever tables it holds; the script runs only when
        // the file is absent.
        if (File.Exists(dbPath))
        {
            return;
        }
        
        using var connection = new SqliteConnection($"Data Source={dbPath}");
        var scriptsPath = Path.Combine(AppContext.BaseDirectory, SCRIPTS_URL);
        // The script is checked before the connection opens, so a missing script throws without
        // leaving an empty database file behind.
        if (!File.Exists(scriptsPath))
        {
            throw new DirectoryNotFoundException("scripts file was not found");
        }
        connection.Open();
        var command = connection.CreateCommand();
        command.CommandText = File.ReadAllText(scriptsPath);
        // The whole script runs as one command text, and Microsoft.Data.Sqlite executes each
        // statement in it in turn.
        command.ExecuteNonQuery();
    }
    
    internal static Task<List<GenericEntityDao>> GetVendorsList()
    {
        // The ordinals assume that the table's first column is the integer Id and its second is
        // the text Description, in the order Select * returns them.
        Func<SqliteDataReader, GenericEntityDao> mapFunction = (x) =>
            new GenericEntityDao() { 
                Id = x.GetInt32(0), 
                Description = x.GetString(1) 
            };
        return  Query($"Select * from Vendor order by Description", mapFunction);
    }
    
    internal static Task<List<GenericEntityDao>> GetVendorConfigurations(VendorProtocol vendor)
    {
        Func<SqliteDataReader, GenericEntityDao> mapFunction = (x) =>
            new GenericEntityDao() { 
                Id = x.GetInt32(0), 
                Description = x.GetString(1) 
            };
        return  Query($@"Select vc.Id, ct.Description from VendorConfigurations vc 
                                              INNER JOIN ConnectionType ct on vc.ConnectionTypeId = ct.Id
                                              WHERE vc.VendorId =  {(int)vendor}", mapFunction);
    }
    
    internal static Task<List<VendorConfigurationDao>> GetVendorConfigurationsWithNonStandardSerialConfiguration()
    {
        Func<SqliteDataReader, VendorConfigurationDao> mapFunction = (x) =>
            new VendorConfigurationDao() { 
                Id = x.GetInt32(0),
                VendorId = x.GetInt32(1)
            };
        // Only Id and VendorId are read, so the other DAO fields keep their defaults.
        return  Query(@"Select vc.Id, vc.vendorId from VendorConfigurations vc 
                                                    WHERE vc.NonStandardSerialConfiguration IS NOT NULL", mapFunction);
    }

    internal static Task<List<VendorSportDao>> GetVendorSports(VendorProtocol vendor, EventType? eventType = null)
    {
        Func<SqliteDataReader, VendorSportDao> mapFunction = (x) =>
            new VendorSportDao() { 
                Id = x.GetInt32(0), 
                VendorId = x.GetInt32(1), 
                Description = x.GetString(2),
                VendorSportCode = x.IsDBNull(3) ? null : x.GetInt32(3)
            };

        // With an event type, the list is narrowed to that type; without one, every sport of the
        // vendor is returned. Both lists are sorted by description.
        return eventType.HasValue ? Query($"select * from VendorSport where VendorId = {(int)vendor} and EventTypeId = {(int)eventType} order by Description", mapFunction) :
            Query($"select * from VendorSport where VendorId = {(int)vendor} order by Description", mapFunction);
    }
    
    internal static async Task<VendorSportDao> GetVendorSport(VendorSport vendorSport)
    {
        Func<SqliteDataReader, VendorSportDao> mapFunction = (x) =>
            new VendorSportDao() { 
                Id = x.GetInt32(0), 
                VendorId = x.GetInt32(1), 
                Description = x.GetString(2),
                VendorSportCode = x.IsDBNull(3) ? null : x.GetInt32(3)
            };
        var result =await Query($"select * from VendorSport where Id = {(int)vendorSport}", mapFunction);
        // Returns null when no sport has this id.
        return result.FirstOrDefault();
    }
    
    internal static async Task<GenericEntityDao> GetVendorConfiguration(int vendorConfigurationId)
    {
        Func<SqliteDataReader, GenericEntityDao> mapFunction = (x) =>
            new GenericEntityDao() { 
                Id = x.GetInt32(0), 
                Description = x.GetString(1) 
            };
        var result = await  Query($@"Select vc.Id, ct.Description from VendorConfigurations vc 
                                              INNER JOIN ConnectionType ct on vc.ConnectionTypeId = ct.Id
                                              WHERE vc.Id =  {vendorConfigurationId}", mapFunction);
        return result.FirstOrDefault();
    }
    
    internal static async Task<SpecialInstructionsDao> GetVendorSpecialInstructions(int specialInstructionsId)
    {
        Func<SqliteDataReader, SpecialInstructionsDao> mapFunction = (x) =>
            new SpecialInstructionsDao() { 
                Id = x.GetInt32(0),
                Name = x.IsDBNull(1) ? null : x.GetString(1),
                Instructions = x.IsDBNull(2) ? null : x.GetString(2),
                Header = x.IsDBNull(3) ? null : x.GetString(3),
                SideNote = x.IsDBNull(4) ? null : x.GetString(4)
            };
        var result = await  Query($"select * from SpecialInstructions where Id = {specialInstructionsId}", mapFunction);
        // First throws InvalidOperationException when no row matches, so each configuration's
        // SpecialInstructionsId must refer to an existing row.
        return result.First();
    }
    #region GetVendorConfiguration
    internal static async Task<VendorConfigurationDao> GetFullVendorConfiguration(int vendorConfigurationId)
    {
        // Ordinals 0 to 12 follow the column order of VendorConfigurations under SELECT *. Columns
        // read without an IsDBNull check, SpecialInstructionsId among them, must not be NULL.
        Func<SqliteDataReader, VendorConfigurationDao> mapFunction = (x) => new VendorConfigurationDao()
        {
            Id = x.GetInt32(0),
            VendorId = x.GetInt32(1),
            ConnectionTypeId = x.GetInt32(2),
            HardwareConfigurationId = x.GetInt32(3),
            EthSerialConfigurationId = x.GetInt32(4),
            HasReadTimeOut = x.GetBoolean(5),
            ReadTimeOut = x.IsDBNull(6) ? null : x.GetInt32(6),
            ModemId = x.IsDBNull(7) ? null : x.GetString(7),
            ModemChannel = x.IsDBNull(8) ? null : x.GetInt32(8),
            NonStandardSerialConfiguration = x.IsDBNull(9) ? null : x.GetString(9),
            SpecialInstructionsId = x.GetInt32(10),
            SpecialPattern = x.IsDBNull(11) ? null : x.GetInt32(11),
            Offset = x.IsDBNull(12) ? null : x.GetInt32(12)
        };
        var result = await Query($"SELECT * from VendorConfigurations vc where Id = {vendorConfigurationId}", mapFunction);
        return result.First();
    }
    #endregion

    internal static Task<List<GenericEntityDao>> GetEventTypesList()
    {
        Func<SqliteDataReader, GenericEntityDao> mapFunction = (x) =>
            new GenericEntityDao() { 
                Id = x.GetInt32(0), 
                Description = x.GetString(1) 
            };
        return  Query($"select * from EventType order by Description", mapFunction);
    }

    static async Task<List<T>> Query<T>(string query, Func<SqliteDataReader, T> mapFunction) where T : class
    {
        // Each call opens its own connection, so queries share no connection state.
        var connection = new SqliteConnection($"Data Source={Path.Combine(AppContext.BaseDirectory, DATABASE_NAME)}");
        try
        {
            connection.Open();
            var command = connection.CreateCommand();
            command.CommandText = query;
            // The reader is disposed when the try block ends, before the finally disposes the
            // connection. The finally also runs if mapping a row throws.
            using var reader =  await command.ExecuteReaderAsync(cancellationToken: CancellationToken.None);
            var list = new List<T>();
            while (await reader.ReadAsync(CancellationToken.None))
            {
                // mapFunction is called once per row, with the reader on that row, and rows are
                // kept in the order the query returns them.
                list.Add(mapFunction(reader));
            }
            return list;
        }
        finally
        {
            connection.Dispose();
        }
    }
}
