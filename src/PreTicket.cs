/*
 * Plain property classes nested inside PreTicket that together describe one ticket: a mesa holds
 * its id, status, a list of Producto groups, a Cobro with totals and customer details, a list of
 * Impresora entries and a Datos block with the business identity. Each Producto group carries its
 * own impresora value and a list of Producto1 lines, so items arrive grouped rather than as one
 * flat list. Almost every value is a string, so amounts and quantities must be parsed before any
 * arithmetic.
 */
using System.Collections.Generic;

namespace PrintWPF.WS
{
    internal class PreTicket
    {
        public class mesa
        {
            public string id { get; set; }
            public List<Producto> productos { get; set; }
            /// <summary>
            /// Typed as object, so it accepts any JSON shape; if filled by Newtonsoft.Json it holds
            /// a JObject, JArray or plain value, and readers must check the runtime type.
            /// </summary>
            public object eliminados { get; set; }
            public Cobro cobro { get; set; }
            public List<Impresora> impresoras { get; set; }
            public Datos datos { get; set; }
            public string status { get; set; }
        }

        public class Cobro
        {
            public string subtotal { get; set; }
            public string descuento { get; set; }
            public string iva { get; set; }
            public string total { get; set; }
            public string pago { get; set; }
            public string cambio { get; set; }
            public string tipoPago { get; set; }
            public string servicio { get; set; }
            public string comentarios { get; set; }
            public string personas { get; set; }
            public string usuario { get; set; }
            public string pedidoEntregar { get; set; }
            public string cantidadxrec { get; set; }
            public string direccion { get; set; }
            public string telefono { get; set; }
            public string metodoPago { get; set; }
            public string notas { get; set; }
            public string nomCliente { get; set; }
            /// <summary>
            /// This is the only numeric field in Cobro; every amount around it, such as subtotal,
            /// total, pago and cambio, is text.
            /// </summary>
            public int cortesias { get; set; }
            public string abono { get; set; }
            public string restante { get; set; }
            public string fInicio { get; set; }
            public string fFin { get; set; }
        }

        public class Datos
        {
            public string id { get; set; }
            public string nombre { get; set; }
            public string rfc { get; set; }
            public string razon_social { get; set; }
            public string calle { get; set; }
            public string numext { get; set; }
            public string colonia { get; set; }
            public string postal { get; set; }
            public string municipio { get; set; }
            public string estado { get; set; }
            public string logo { get; set; }
            public string empresa { get; set; }
        }

        public class Producto
        {
            public string id { get; set; }
            public string impresora { get; set; }
            public List<Producto1> productos { get; set; }
        }

        public class Producto1
        {
            public string idRegistro { get; set; }
            public string idOrden { get; set; }
            public string idProducto { get; set; }
            public string nombre { get; set; }
            /// <summary>
            /// Because price and quantity are strings, a line total such as precio "25.50" with
            /// cantidad "2" needs both parsed to give 51.00, and an empty or non-numeric string
            /// fails that parse.
            /// </summary>
            public string precio { get; set; }
            public string cantidad { get; set; }
            public string precioAdicional { get; set; }
            public string[] modificador { get; set; }
            public string status { get; set; }
            public string categoria { get; set; }
            public string totalkds { get; set; }
            public string extras { get; set; }
            public string comentarios { get; set; }
            public string idMesa { get; set; }
            public string nomComanda { get; set; }
        }

        public class Impresora
        {
            public string id { get; set; }
            public string impresora { get; set; }
        }
    }
}
