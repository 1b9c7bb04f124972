/*
 * Maps a class marked [Tabla] to its table once per type and caches the result. Scalar properties
 * that can be read and written become columns, entity-typed properties become references, and
 * generic collections of entities become child collections. Building a map also registers a Dapper
 * type map, so result columns bind to those properties by name. The key helpers read an entity's
 * Id and IdLocal, and copy them into foreign key properties found by naming convention or by a
 * [Clave] attribute.
 */
namespace VeltaVik.GarlaTo.Dominio.Repository
{
    using System;
    using System.Collections;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Linq;
    using System.Reflection;
    using Dapper;
    using Entidades;

    /// <summary>
    /// How one entity type maps to its table: columns, key, navigations and their foreign keys.
    /// </summary>
    internal class Mapa
    {
        /// <summary>
        /// Under concurrent first use, GetOrAdd may run Crear more than once for a type, but only
        /// one map is kept.
        /// </summary>
        private static readonly ConcurrentDictionary<Type, Mapa> Mapas = new ConcurrentDictionary<Type, Mapa>();

        public Type Tipo { get; private set; }
        public string Tabla { get; private set; }
        public string Prefijo { get; private set; }
        public bool ConIdLocal { get; private set; }
        public PropertyInfo Id { get; private set; }
        public PropertyInfo IdLocal { get; private set; }
        /// <summary>
        /// Valores returns the values in this same order.
        /// </summary>
        public List<PropertyInfo> Columnas { get; private set; }
        public List<Navegacion> Referencias { get; private set; }
        public List<Navegacion> Colecciones { get; private set; }

        public static bool EsEntidad(Type tipo)
        {
            return tipo != null && tipo.GetCustomAttribute<TablaAttribute>() != null;
        }

        public static Mapa De(Type tipo)
        {
            return Mapas.GetOrAdd(tipo, Crear);
        }

        private static Mapa Crear(Type tipo)
        {
            // Only [Tabla] types can be mapped; any other type fails here.
            var tabla = tipo.GetCustomAttribute<TablaAttribute>()
                ?? throw new InvalidOperationException(tipo.Name + " has no [Tabla] mapping");
            var mapa = new Mapa
            {
                Tipo = tipo,
                Tabla = tabla.Nombre,
                Prefijo = tabla.Prefijo,
                ConIdLocal = tabla.ConIdLocal,
                Id = tipo.GetProperty("Id"),
                IdLocal = tabla.ConIdLocal ? tipo.GetProperty("IdLocal") : null,
                Columnas = new List<PropertyInfo>(),
                Referencias = new List<Navegacion>(),
                Colecciones = new List<Navegacion>()
            };
            foreach (var p in tipo.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (p.GetCustomAttribute<NotMappedAttribute>() != null || p.GetIndexParameters().Length > 0)
                    continue;
                var elemento = TipoElemento(p.PropertyType);
                // An entity-typed property is checked first and becomes a reference. Properties
                // that match none of the three cases, such as read-only ones, are left out.
                if (EsEntidad(p.PropertyType))
                    mapa.Referencias.Add(new Navegacion(p, p.PropertyType));
                else if (EsEntidad(elemento))
                    mapa.Colecciones.Add(new Navegacion(p, elemento));
                else if (p.CanWrite && p.CanRead && EsEscalar(p.PropertyType))
                    mapa.Columnas.Add(p);
            }
            // Columns match their mapped names case-insensitively, so with prefix ART a result
            // column art_upc binds to Upc. A column that no property claims is not bound.
            SqlMapper.SetTypeMap(tipo, new CustomPropertyTypeMap(tipo, (t, columna) =>
                mapa.Columnas.FirstOrDefault(c => string.Equals(mapa.Columna(c), columna, StringComparison.OrdinalIgnoreCase))));
            return mapa;
        }

        private static Type TipoElemento(Type tipo)
        {
            // string is an IEnumerable<char>, so it is ruled out first. For any other generic
            // enumerable, the first type argument is taken as the element.
            if (tipo == typeof(string) || !typeof(IEnumerable).IsAssignableFrom(tipo) || !tipo.IsGenericType)
                return null;
            return tipo.GetGenericArguments()[0];
        }

        private static bool EsEscalar(Type tipo)
        {
            // Nullable types are unwrapped first, so int? and DateTime? count as scalars.
            tipo = Nullable.GetUnderlyingType(tipo) ?? tipo;
            return tipo.IsPrimitive || tipo.IsEnum || tipo == typeof(string) || tipo == typeof(decimal)
                || tipo == typeof(DateTime) || tipo == typeof(TimeSpan);
        }

        public string Columna(PropertyInfo propiedad)
        {
            // With prefix FCL, a property Fecha maps to FCL_FECHA unless [Column] gives it a name.
            return propiedad.GetCustomAttribute<ColumnAttribute>()?.Name ?? Prefijo + "_" + propiedad.Name.ToUpperInvariant();
        }

        public Clave Clave(object entidad)
        {
            // Null key values become 0, and a type without IdLocal gets 0 as its second part, so
            // keys of such types compare on Id alone.
            return new Clave(Tipo, Entero(Id.GetValue(entidad)), IdLocal == null ? 0 : Entero(IdLocal.GetValue(entidad)));
        }

        /// <summary>The key that the given foreign key properties of an entity point at.</summary>
        public Clave Clave(object entidad, PropertyInfo[] propiedades)
        {
            // The second value is read only when this type has IdLocal and two properties were
            // passed.
            return new Clave(Tipo, Entero(propiedades[0].GetValue(entidad)),
                ConIdLocal && propiedades.Length > 1 ? Entero(propiedades[1].GetValue(entidad)) : 0);
        }

        /// <summary>Writes this entity's key into the given foreign key properties of another.</summary>
        public void CopiarClave(object entidad, object destino, PropertyInfo[] propiedades)
        {
            Asignar(destino, propiedades[0], Id.GetValue(entidad));
            if (ConIdLocal && propiedades.Length > 1)
                Asignar(destino, propiedades[1], IdLocal.GetValue(entidad));
        }

        public static void Asignar(object entidad, PropertyInfo propiedad, object valor)
        {
            var tipo = Nullable.GetUnderlyingType(propiedad.PropertyType) ?? propiedad.PropertyType;
            // Convert.ChangeType fits the value to the property's underlying type, for example an
            // int Id into a short or long? foreign key; null clears the property.
            propiedad.SetValue(entidad, valor == null ? null : Convert.ChangeType(valor, tipo));
        }

        public static int Entero(object valor)
        {
            return valor == null ? 0 : Convert.ToInt32(valor);
        }

        public object[] Valores(object entidad)
        {
            return Columnas.Select(c => c.GetValue(entidad)).ToArray();
        }

        /// <summary>A navigation: a reference to another entity or a collection of children.</summary>
        internal class Navegacion
        {
            private PropertyInfo[] _claves;

            public Navegacion(PropertyInfo propiedad, Type destino)
            {
                Propiedad = propiedad;
                Destino = destino;
            }

            public PropertyInfo Propiedad { get; }
            public Type Destino { get; }
            public Mapa MapaDestino => De(Destino);

            /// <summary>
            /// Foreign key properties: of the owner for a reference (Id + name, IdLocal + name when
            /// the target is keyed by both), of the child for a collection (Id + owner type name).
            /// </summary>
            public PropertyInfo[] Claves(bool coleccion)
            {
                // The keys are worked out on the first call and reused afterwards.
                if (_claves != null)
                    return _claves;
                var duenio = Propiedad.DeclaringType;
                // For a collection, the owner's IdLocal decides and the names are looked up on the
                // child. For a reference, the target's IdLocal decides and the names are on the
                // owner. For example, a reference Obra gives IdObra, plus IdLocalObra when Obra is
                // keyed by both; a collection on owner type Pedido gives IdPedido on the child.
                var conLocal = coleccion ? De(Propiedad.ReflectedType).ConIdLocal : MapaDestino.ConIdLocal;
                var tipoClave = coleccion ? Destino : Propiedad.ReflectedType;
                var nombre = coleccion ? Propiedad.ReflectedType.Name : Propiedad.Name;
                var nombres = Propiedad.GetCustomAttribute<ClaveAttribute>()?.Propiedades
                    ?? (conLocal ? new[] { "Id" + nombre, "IdLocal" + nombre } : new[] { "Id" + nombre });
                // A missing key property throws with a message naming the navigation, instead of
                // leaving the key unset.
                _claves = nombres.Select(n => tipoClave.GetProperty(n) ?? throw new InvalidOperationException(
                    tipoClave.Name + " has no " + n + " for the navigation " + duenio.Name + "." + Propiedad.Name)).ToArray();
                return _claves;
            }
        }
    }

    /// <summary>The key of a tracked entity: its mapped type, Id and, where it has one, IdLocal.</summary>
    internal readonly record struct Clave(Type Tipo, int Id, int IdLocal);
}
