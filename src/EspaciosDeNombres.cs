// Namespaces that files of src/ import and that hold no type: declared here so that those
// using directives resolve.
namespace VeltaVik.GarlaTo.Servicios.Entidades { }
namespace VeltaVik.GarlaTo.Servicios.Helpers { }
namespace VeltaVik.GarlaTo.Servicios.DTOs.Proveedor { }
namespace VeltaVik.GarlaTo.Servicios.DTOs.Intervenciones { }
namespace VeltaVik.GarlaTo.Dominio.Especificacion.TipoPago { }
namespace VeltaVik.GarlaTo.Dominio.Especificacion.Documentos { }
