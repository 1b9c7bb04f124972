using System;
using System.Globalization;
using VeltaVik.GarlaTo.Dominio;
using VeltaVik.GarlaTo.Servicios;

// Opens a unit of work on the database of the connection string given first, creates the
// services and prints what they return. The second argument is the quick-search filter.
CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = new CultureInfo("es-ES");
using var unidad = new UnitOfWork(args[0]);
var actividades = new ActividadService(unidad);

Console.WriteLine("Actividades:");
foreach (var actividad in actividades.ObtenerTodos())
    Console.WriteLine($"  {actividad.Id} {actividad.Nombre}");

var filtro = args.Length > 1 ? args[1] : "%";
var encontradas = actividades.BusquedaRapida(filtro);
Console.WriteLine($"Búsqueda rápida '{filtro}': " + (encontradas == null ? "sin búsqueda" : encontradas.Count + " encontradas"));
foreach (var actividad in encontradas ?? new())
    Console.WriteLine($"  {actividad.Id} {actividad.Nombre}");
