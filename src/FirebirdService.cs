namespace VeltaVik.GarlaTo.Servicios
{
    using System.Data;
    using FirebirdSql.Data.FirebirdClient;

    /// <summary>
    /// Runs a SELECT on the Firebird database of a connection string, on a connection of its
    /// own. Columns keep their aliases, in upper case, and their types, with their schema even
    /// when no row comes back; NULL comes back as DBNull. Values go in as parameters.
    /// </summary>
    public static class FirebirdService
    {
        public static DataTable ConsultaSql(string sql, string connectionString, params FbParameter[] parametros)
        {
            return ObtenerDataset(sql, connectionString, parametros).Tables[0];
        }

        public static DataSet ObtenerDataset(string sql, string connectionString, params FbParameter[] parametros)
        {
            var dataSet = new DataSet();
            using (var conexion = new FbConnection(connectionString))
            using (var adaptador = new FbDataAdapter(sql, conexion))
            {
                adaptador.SelectCommand.Parameters.AddRange(parametros);
                adaptador.Fill(dataSet);
            }
            return dataSet;
        }
    }
}
