/*
 * Posts source and source1 to a URL with Restt and prints the ticket that comes back.
 * Usage: dotnet run --project example -- URL SOURCE SOURCE1
 */
using System;
using PrintWPF.WS;

PreTicket.mesa mesa = await new Restt().Post<PreTicket.mesa>(args[0], new Params { source = args[1], source1 = args[2] }, 1);
if (mesa?.id == null)
{
    Console.WriteLine("no ticket came back");
    return;
}
Console.WriteLine("mesa " + mesa.id + " (" + mesa.status + ")");
foreach (PreTicket.Producto grupo in mesa.productos)
{
    Console.WriteLine("impresora " + grupo.impresora);
    foreach (PreTicket.Producto1 linea in grupo.productos)
        Console.WriteLine("  " + linea.cantidad + " x " + linea.nombre + " " + linea.precio);
}
Console.WriteLine("total " + mesa.cobro.total);
