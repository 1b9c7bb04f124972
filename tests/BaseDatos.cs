/*
 * Creates a uniquely named Firebird database per instance and runs the schema script into it. It
 * offers helpers that run statements or hand out units of work on that database until Dispose
 * drops it.
 */
using System;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using FirebirdSql.Data.FirebirdClient;
using FirebirdSql.Data.Isql;
using VeltaVik.GarlaTo.Dominio;

namespace VeltaVik.GarlaTo.Tests
{
    /// <summary>
    /// A fresh Firebird database made from Dominio/Sql/schema.sql, dropped when disposed. The
    /// server is the local one; the SYSDBA password comes from GARLATO_FB_PASSWORD or the
    /// server's SYSDBA.password file.
    /// </summary>
    public sealed class BaseDatos : IDisposable
    {
        /// <summary>
        /// Runs when the test assembly loads, so every test formats and parses with the Spanish
        /// culture: decimal comma and day/month/year dates.
        /// </summary>
        [ModuleInitializer]
        internal static void Cultura()
        {
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = new CultureInfo("es-ES");
        }

        public BaseDatos()
        {
            // The environment variable wins; otherwise the value after ISC_PASSWORD= is taken,
            // without its quote, up to the line end.
            var clave = Environment.GetEnvironmentVariable("GARLATO_FB_PASSWORD")
                ?? Regex.Match(File.ReadAllText("/etc/firebird/3.0/SYSDBA.password"), "ISC_PASSWORD=\"?([^\"\\n]*)").Groups[1].Value;
            // A new GUID names each file, so fixtures never share a database; pooling is off, so a
            // closed connection really closes.
            Cadena = $"DataSource=localhost;Database=/var/lib/firebird/3.0/data/test_{Guid.NewGuid():N}.fdb;User=SYSDBA;Password={clave};Charset=UTF8;Pooling=false";
            FbConnection.CreateDatabase(Cadena);
            using var conexion = new FbConnection(Cadena);
            conexion.Open();
            // The script is read from the Sql folder beside the test binaries and run statement by
            // statement in one batch.
            var script = new FbScript(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Sql", "schema.sql")));
            script.Parse();
            var lote = new FbBatchExecution(conexion);
            lote.AppendSqlStatements(script);
            lote.Execute();
        }

        public string Cadena { get; }

        /// <summary>
        /// Each call opens a separate unit of work on the same database, which the caller disposes.
        /// </summary>
        public UnitOfWork Nueva() => new UnitOfWork(Cadena);

        /// <summary>Runs a statement with its values as parameters @p0, @p1, ...</summary>
        public void Ejecutar(string sql, params object[] valores)
        {
            using var conexion = new FbConnection(Cadena);
            conexion.Open();
            using var comando = new FbCommand(sql, conexion);
            for (var i = 0; i < valores.Length; i++)
                comando.Parameters.AddWithValue("@p" + i, valores[i]);
            comando.ExecuteNonQuery();
        }

        /// <summary>
        /// Like Ejecutar, but returns the first column of the first row.
        /// </summary>
        public object Valor(string sql, params object[] valores)
        {
            using var conexion = new FbConnection(Cadena);
            conexion.Open();
            using var comando = new FbCommand(sql, conexion);
            for (var i = 0; i < valores.Length; i++)
                comando.Parameters.AddWithValue("@p" + i, valores[i]);
            return comando.ExecuteScalar();
        }

        public void Dispose()
        {
            // Pools are cleared first so that no open connection is left on the database being
            // dropped.
            FbConnection.ClearAllPools();
            FbConnection.DropDatabase(Cadena);
        }
    }
}
