/*
 * Wraps a list of DesgloseBI rows under the single property Filas.
 */
using System.Collections.Generic;

namespace VeltaVik.GarlaTo.Servicios.DTOs.BI
{
    public class ListaSeleccion
    {
        public List<DesgloseBI> Filas { get; set; }
    }
}
