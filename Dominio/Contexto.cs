/*
 * Tracks entities by hand on top of an EF6 context and reads and writes their rows with Dapper
 * over a Firebird connection. Cargar and Incluir load rows and navigations, passing each row
 * through Seguir so that one key maps to one instance. Agregar, Adjuntar, Modificar and Borrar
 * record states through Grafo. Guardar inserts, updates and deletes in one transaction: Insertar
 * and AsignarClaves insert what an entity depends on first and copy the generated keys into its
 * foreign keys. Cargar, Agregar, Adjuntar and Guardar read Conexion before touching the tracking
 * dictionaries, so tracking left over from another connection string is dropped first.
 */
namespace VeltaVik.GarlaTo.Dominio
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Entity;
    using System.Linq;
    using Dapper;
    using FirebirdSql.Data.FirebirdClient;
    using Repository;

    /// <summary>
    /// The unit of work's context: an EF6 DbContext over a Firebird connection. EF6 only holds the
    /// connection, as no EF provider for Firebird is served; the entities loaded, attached or
    /// added through the repositories are tracked here, one instance per key, and Guardar writes
    /// what changed in one transaction, as SaveChanges would.
    /// </summary>
    public class Contexto : DbContext
    {
        /// <summary>
        /// Nuevo becomes an INSERT and Borrado a DELETE. Modificado always gets an UPDATE, while
        /// SinCambios gets one only if its values no longer match Original.
        /// </summary>
        private enum Estado { SinCambios, Nuevo, Modificado, Borrado }

        /// <summary>
        /// One tracked entity with its map, its state and Original, the column values taken when it
        /// was tracked or last saved, which Guardar compares against.
        /// </summary>
        private class Entrada
        {
            public object Entidad;
            public Mapa Mapa;
            public Estado Estado;
            public object[] Original;
        }

        /// <summary>
        /// Keyed by reference, so two distinct objects are always two entries. It also holds Nuevo
        /// entities, which have no key yet.
        /// </summary>
        private readonly Dictionary<object, Entrada> _entradas = new Dictionary<object, Entrada>(ReferenceEqualityComparer.Instance);
        /// <summary>
        /// Maps a row key to the one instance standing for that row; a Nuevo entity enters it only
        /// after Insertar has its generated key.
        /// </summary>
        private readonly Dictionary<Clave, object> _identidad = new Dictionary<Clave, object>();
        /// <summary>
        /// The connection string the tracked state belongs to, compared on each read of Conexion.
        /// </summary>
        private string _cadena;

        /// <summary>
        /// true makes the context own the FbConnection, so disposing the context disposes the
        /// connection.
        /// </summary>
        public Contexto(string connectionString)
            : base(new FbConnection(connectionString), true)
        {
        }

        /// <summary>
        /// The connection, with what is tracked forgotten whenever its connection string was
        /// changed: the same key in another database is another row.
        /// </summary>
        internal IDbConnection Conexion
        {
            get
            {
                var conexion = Database.Connection;
                // Checked on every read, so a connection string changed after construction is
                // caught; everything tracked, pending changes included, is dropped without being
                // saved.
                if (_cadena != conexion.ConnectionString)
                {
                    _entradas.Clear();
                    _identidad.Clear();
                    _cadena = conexion.ConnectionString;
                }
                return conexion;
            }
        }

        /// <summary>Loads the rows of an entity's table (those matching the SQL condition, if given).</summary>
        internal List<T> Cargar<T>(string condicion = null, object parametros = null)
        {
            var mapa = Mapa.De(typeof(T));
            var conexion = Conexion;
            // condicion is pasted into the SQL as written, with values passed through parametros;
            // with no condition every row of the table is read.
            var sql = "SELECT * FROM " + mapa.Tabla + (condicion == null ? "" : " WHERE " + condicion);
            // Dapper builds fresh objects and Seguir swaps each for the instance already tracked
            // under its key, so reloading a row keeps in-memory edits instead of refreshing them.
            return conexion.Query<T>(sql, parametros).Select(e => (T)Seguir(mapa, e)).ToList();
        }

        /// <summary>The tracked instance of a loaded row, or the row itself, tracked from now on.</summary>
        private object Seguir(Mapa mapa, object entidad)
        {
            var clave = mapa.Clave(entidad);
            // The instance tracked first wins, so a row loaded twice yields the same object.
            if (_identidad.TryGetValue(clave, out var existente))
                return existente;
            _identidad[clave] = entidad;
            // Original is taken now so Guardar writes this row only if its values change later.
            _entradas[entidad] = new Entrada { Entidad = entidad, Mapa = mapa, Estado = Estado.SinCambios, Original = mapa.Valores(entidad) };
            // A reference is wired only to a target that is already tracked; a target loaded later
            // is not linked back here, which Incluir does.
            foreach (var nav in mapa.Referencias)
            {
                // The target key is built from this entity's foreign key properties, so a key with
                // no tracked target leaves the navigation as it was.
                if (_identidad.TryGetValue(nav.MapaDestino.Clave(entidad, nav.Claves(false)), out var destino))
                    nav.Propiedad.SetValue(entidad, destino);
            }
            return entidad;
        }

        /// <summary>Loads the navigations of a comma-separated list of paths, dotted through navigations.</summary>
        internal void Incluir(IEnumerable<object> entidades, Type tipo, string rutas)
        {
            // Each path is walked separately from the same starting list, e.g. "A.B, C" gives [A,
            // B] and [C]; a null or blank string loads nothing.
            foreach (var ruta in (rutas ?? "").Split(',').Select(r => r.Trim()).Where(r => r != ""))
                Incluir(entidades.ToList(), tipo, ruta.Split('.'), 0);
        }

        /// <summary>
        /// Resolves one path segment for a whole level of entities, then recurses on the entities
        /// reached with the next segment.
        /// </summary>
        private void Incluir(List<object> entidades, Type tipo, string[] ruta, int paso)
        {
            if (paso == ruta.Length || entidades.Count == 0)
                return;
            var mapa = Mapa.De(tipo);
            var nav = mapa.Referencias.FirstOrDefault(n => n.Propiedad.Name == ruta[paso]);
            var siguientes = new List<object>();
            if (nav != null)
            {
                // The whole target table is loaded, not only the referenced rows, and each row
                // passes through Seguir so the lookups below find it in _identidad.
                CargarTabla(nav.Destino);
                foreach (var e in entidades)
                {
                    // A foreign key with no matching row sets the navigation to null, overwriting
                    // what it held.
                    _identidad.TryGetValue(nav.MapaDestino.Clave(e, nav.Claves(false)), out var destino);
                    nav.Propiedad.SetValue(e, destino);
                    if (destino != null)
                        siguientes.Add(destino);
                }
            }
            else
            {
                // References are tried first; a name that is neither a reference nor a collection
                // throws.
                nav = mapa.Colecciones.FirstOrDefault(n => n.Propiedad.Name == ruta[paso])
                    ?? throw new InvalidOperationException(tipo.Name + " has no navigation " + ruta[paso]);
                // Children marked Borrado are left out, and the rest are grouped by the parent key
                // read from their own foreign key properties, so each parent finds its rows by its
                // own key.
                var hijos = CargarTabla(nav.Destino).Where(h => _entradas[h].Estado != Estado.Borrado)
                    .ToLookup(h => mapa.Clave(h, nav.Claves(true)));
                foreach (var e in entidades)
                {
                    // Coleccion creates the list if the property is null.
                    var lista = Coleccion(e, nav);
                    // Only children not already in the list are added, so repeating an include
                    // never duplicates, and children added in memory stay.
                    foreach (var hijo in hijos[mapa.Clave(e)].Where(h => !lista.Contains(h)))
                        lista.Add(hijo);
                    siguientes.AddRange(lista.Cast<object>());
                }
            }
            // Distinct by reference because several entities can reach the same target, e.g. two
            // notes on one Obra, which would otherwise be walked twice.
            Incluir(siguientes.Distinct(ReferenceEqualityComparer.Instance).ToList(), nav.Destino, ruta, paso + 1);
        }

        private List<object> CargarTabla(Type tipo)
        {
            // Cargar is generic, so for a type known only at run time it is closed over that type
            // by reflection and invoked with no condition.
            var cargar = typeof(Contexto).GetMethod(nameof(Cargar), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .MakeGenericMethod(tipo);
            return ((IEnumerable)cargar.Invoke(this, new object[] { null, null })).Cast<object>().ToList();
        }

        private static IList Coleccion(object entidad, Mapa.Navegacion nav)
        {
            // The property must hold an IList; when null, a new List of the target type is created
            // and stored back on the entity.
            var lista = (IList)nav.Propiedad.GetValue(entidad);
            if (lista == null)
            {
                lista = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(nav.Destino));
                nav.Propiedad.SetValue(entidad, lista);
            }
            return lista;
        }

        internal void Agregar(object entidad)
        {
            // Read for its side effect: tracking left from another connection string is cleared
            // before new entries go in.
            _ = Conexion;
            // Every untracked entity reachable from here is marked Nuevo, whatever its Id.
            Grafo(entidad, e => Estado.Nuevo);
        }

        internal void Adjuntar(object entidad)
        {
            _ = Conexion;
            if (entidad != null)
                Grafo(entidad, e => Mapa.Entero(Mapa.De(e.GetType()).Id.GetValue(e)) == 0 ? Estado.Nuevo : Estado.SinCambios);
        }

        internal void Modificar(object entidad)
        {
            // Modificado forces the UPDATE even for edits made before attaching, which the
            // Original comparison would miss; a Nuevo or Borrado entity keeps its state.
            Adjuntar(entidad);
            var entrada = _entradas[entidad];
            if (entrada.Estado == Estado.SinCambios)
                entrada.Estado = Estado.Modificado;
        }

        internal void Borrar(object entidad)
        {
            Adjuntar(entidad);
            var entrada = _entradas[entidad];
            // A Nuevo entity was never stored and is not in _identidad, so dropping its entry is
            // enough; any other waits for Guardar's DELETE.
            if (entrada.Estado == Estado.Nuevo)
                _entradas.Remove(entidad);
            else
                entrada.Estado = Estado.Borrado;
        }

        /// <summary>
        /// Tracks every entity reachable from this one that is not tracked yet, in the state the
        /// rule gives it. An unsaved entity takes the place of a tracked one with the same key.
        /// </summary>
        private void Grafo(object entidad, Func<object, Estado> estado)
        {
            // An explicit stack walks the graph depth-first without recursion.
            var pendientes = new Stack<object>();
            pendientes.Push(entidad);
            while (pendientes.Count > 0)
            {
                var e = pendientes.Pop();
                // Tracked entities are skipped without walking their navigations, except the
                // starting one, so new objects hung on a tracked entity still get tracked.
                if (e == null || (_entradas.ContainsKey(e) && e != entidad))
                    continue;
                var mapa = Mapa.De(e.GetType());
                // The starting entity, if already tracked, keeps its state; only untracked
                // entities get one from the rule.
                if (!_entradas.ContainsKey(e))
                {
                    var nuevo = new Entrada { Entidad = e, Mapa = mapa, Estado = estado(e), Original = mapa.Valores(e) };
                    _entradas[e] = nuevo;
                    // Nuevo entities have no key yet and stay out of _identidad.
                    if (nuevo.Estado != Estado.Nuevo)
                    {
                        // Another instance tracked under the same key loses its entry and pending
                        // changes, and this one becomes the key's instance.
                        if (_identidad.TryGetValue(mapa.Clave(e), out var anterior))
                            _entradas.Remove(anterior);
                        _identidad[mapa.Clave(e)] = e;
                    }
                }
                foreach (var nav in mapa.Referencias)
                    pendientes.Push(nav.Propiedad.GetValue(e));
                foreach (var nav in mapa.Colecciones)
                    foreach (var hijo in (IEnumerable)nav.Propiedad.GetValue(e) ?? new object[0])
                        pendientes.Push(hijo);
            }
        }

        /// <summary>
        /// Writes every recorded insert, update and delete in one transaction, new entities reached
        /// from tracked ones included, after setting foreign keys from navigations. Generated keys
        /// are put back on the objects. Returns the number of rows written.
        /// </summary>
        internal int Guardar()
        {
            var conexion = Conexion;
            // Re-walks every live entry so objects hung on tracked entities since they were
            // tracked are added as Nuevo; ToList is needed because Grafo adds to _entradas.
            foreach (var entrada in _entradas.Values.Where(e => e.Estado != Estado.Borrado).ToList())
                Grafo(entrada.Entidad, e => Estado.Nuevo);
            // Maps each child to the collections holding it, so a child gets its parent's key even
            // without a reference back to the parent.
            var padres = new Dictionary<object, List<(object Padre, Mapa.Navegacion Nav)>>(ReferenceEqualityComparer.Instance);
            foreach (var entrada in _entradas.Values.Where(e => e.Estado != Estado.Borrado))
                foreach (var nav in entrada.Mapa.Colecciones)
                    foreach (var hijo in (IEnumerable)nav.Propiedad.GetValue(entrada.Entidad) ?? new object[0])
                    {
                        if (!padres.TryGetValue(hijo, out var lista))
                            padres[hijo] = lista = new List<(object, Mapa.Navegacion)>();
                        lista.Add((entrada.Entidad, nav));
                    }

            var filas = 0;
            var hechos = new HashSet<object>(ReferenceEqualityComparer.Instance);
            // A connection the caller opened stays open; one opened here is closed in finally,
            // even when a statement fails.
            var abierta = conexion.State == ConnectionState.Open;
            if (!abierta)
                conexion.Open();
            try
            {
                using (var transaccion = conexion.BeginTransaction())
                {
                    // hechos is shared by every Insertar call, so an entity already inserted as
                    // someone's dependency is skipped here.
                    foreach (var entrada in _entradas.Values.Where(e => e.Estado == Estado.Nuevo).ToList())
                        filas += Insertar(entrada, padres, hechos, conexion, transaccion);
                    // Foreign keys are refreshed from navigations first, so a reassigned reference
                    // shows up in the comparison that follows.
                    foreach (var entrada in _entradas.Values.Where(e => e.Estado == Estado.SinCambios || e.Estado == Estado.Modificado))
                    {
                        AsignarClaves(entrada, padres, hechos, conexion, transaccion);
                        // An unchanged entity is updated only when a value differs from Original,
                        // e.g. a price edited from 10 to 12 after loading.
                        if (entrada.Estado == Estado.Modificado || !entrada.Mapa.Valores(entrada.Entidad).SequenceEqual(entrada.Original))
                            filas += conexion.Execute(SqlUpdate(entrada.Mapa), Parametros(entrada), transaccion);
                    }
                    // Deletes run last, after every insert and update.
                    foreach (var entrada in _entradas.Values.Where(e => e.Estado == Estado.Borrado))
                        filas += conexion.Execute("DELETE FROM " + entrada.Mapa.Tabla + " WHERE " + Condicion(entrada.Mapa),
                            Parametros(entrada), transaccion);
                    // If a statement throws, Commit is never reached, disposing the transaction
                    // rolls it back, and the tracked states are not reset below.
                    transaccion.Commit();
                }
            }
            finally
            {
                if (!abierta)
                    conexion.Close();
            }

            // Deleted entities leave both dictionaries and every in-memory collection padres found
            // them in.
            var borrados = _entradas.Values.Where(e => e.Estado == Estado.Borrado).Select(e => e.Entidad).ToList();
            foreach (var entidad in borrados)
            {
                _entradas.Remove(entidad);
                _identidad.Remove(Mapa.De(entidad.GetType()).Clave(entidad));
                foreach (var (padre, nav) in padres.TryGetValue(entidad, out var lista) ? lista : new List<(object, Mapa.Navegacion)>())
                    ((IList)nav.Propiedad.GetValue(padre)).Remove(entidad);
            }
            // Every remaining entry is reset to SinCambios with a fresh Original, so the next
            // Guardar writes nothing unless something changes.
            foreach (var entrada in _entradas.Values)
            {
                entrada.Estado = Estado.SinCambios;
                entrada.Original = entrada.Mapa.Valores(entrada.Entidad);
            }
            return filas;
        }

        private int Insertar(Entrada entrada, Dictionary<object, List<(object Padre, Mapa.Navegacion Nav)>> padres,
            HashSet<object> hechos, IDbConnection conexion, IDbTransaction transaccion)
        {
            // False for an entity already inserted in this Guardar, e.g. a parent inserted for its
            // first child is not inserted again for the second.
            if (!hechos.Add(entrada.Entidad))
                return 0;
            // Dependencies are inserted first so this row's foreign keys already hold their
            // generated keys.
            var filas = AsignarClaves(entrada, padres, hechos, conexion, transaccion);
            var mapa = entrada.Mapa;
            // The Id column is left out while it reads 0 so the database generates it; a non-zero
            // Id is inserted as given.
            var columnas = mapa.Columnas.Where(c => c != mapa.Id || Mapa.Entero(c.GetValue(entrada.Entidad)) != 0).ToList();
            // RETURNING, which Firebird supports, sends back the stored Id, followed by IdLocal
            // when the map has one.
            var sql = "INSERT INTO " + mapa.Tabla + " (" + string.Join(", ", columnas.Select(mapa.Columna)) + ") VALUES ("
                + string.Join(", ", columnas.Select(c => "@" + c.Name)) + ") RETURNING " + mapa.Columna(mapa.Id)
                + (mapa.IdLocal == null ? "" : ", " + mapa.Columna(mapa.IdLocal));
            // Dapper's dynamic row is read as a dictionary in column order, so First is Id and
            // Last is IdLocal.
            var clave = conexion.QuerySingle(sql, Parametros(entrada), transaccion) as IDictionary<string, object>;
            Mapa.Asignar(entrada.Entidad, mapa.Id, clave.Values.First());
            if (mapa.IdLocal != null)
                Mapa.Asignar(entrada.Entidad, mapa.IdLocal, clave.Values.Last());
            // Only now, with its key known, does the entity enter _identidad.
            _identidad[mapa.Clave(entrada.Entidad)] = entrada.Entidad;
            return filas + 1;
        }

        /// <summary>
        /// Sets an entity's foreign keys from its navigations and the collections it is in,
        /// inserting first the new entities it points at.
        /// </summary>
        private int AsignarClaves(Entrada entrada, Dictionary<object, List<(object Padre, Mapa.Navegacion Nav)>> padres,
            HashSet<object> hechos, IDbConnection conexion, IDbTransaction transaccion)
        {
            var filas = 0;
            // Parents holding this entity in a collection are inserted if new, then their key is
            // copied into this entity's foreign key properties.
            foreach (var (padre, nav) in padres.TryGetValue(entrada.Entidad, out var lista) ? lista : new List<(object, Mapa.Navegacion)>())
            {
                var entradaPadre = _entradas[padre];
                if (entradaPadre.Estado == Estado.Nuevo)
                    filas += Insertar(entradaPadre, padres, hechos, conexion, transaccion);
                entradaPadre.Mapa.CopiarClave(padre, entrada.Entidad, nav.Claves(true));
            }
            // Untracked or null targets are skipped, so they leave the foreign key as it was
            // instead of clearing it.
            foreach (var nav in entrada.Mapa.Referencias)
            {
                var destino = nav.Propiedad.GetValue(entrada.Entidad);
                if (destino == null || !_entradas.TryGetValue(destino, out var entradaDestino))
                    continue;
                if (entradaDestino.Estado == Estado.Nuevo)
                    filas += Insertar(entradaDestino, padres, hechos, conexion, transaccion);
                entradaDestino.Mapa.CopiarClave(destino, entrada.Entidad, nav.Claves(false));
            }
            return filas;
        }

        private static string Condicion(Mapa mapa)
        {
            // Matches one row by Id, plus IdLocal when the map has one.
            return mapa.Columna(mapa.Id) + " = @" + mapa.Id.Name
                + (mapa.IdLocal == null ? "" : " AND " + mapa.Columna(mapa.IdLocal) + " = @" + mapa.IdLocal.Name);
        }

        private static string SqlUpdate(Mapa mapa)
        {
            // Every column except the key columns is written, changed or not.
            return "UPDATE " + mapa.Tabla + " SET "
                + string.Join(", ", mapa.Columnas.Where(c => c != mapa.Id && c != mapa.IdLocal).Select(c => mapa.Columna(c) + " = @" + c.Name))
                + " WHERE " + Condicion(mapa);
        }

        private static DynamicParameters Parametros(Entrada entrada)
        {
            var parametros = new DynamicParameters();
            foreach (var columna in entrada.Mapa.Columnas)
            {
                var valor = columna.GetValue(entrada.Entidad);
                var tipo = Nullable.GetUnderlyingType(columna.PropertyType) ?? columna.PropertyType;
                // Parameter names match the @Name placeholders built from property names; enums go
                // as their int value, and a null nullable enum stays null.
                parametros.Add(columna.Name, tipo.IsEnum && valor != null ? Convert.ToInt32(valor) : valor);
            }
            return parametros;
        }
    }
}
