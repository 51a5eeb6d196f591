/*
 * The form fields that Restt.Post sends when it builds a new body: source and source1.
 */
namespace PrintWPF.WS
{
    public class Params
    {
        public string source { get; set; }
        public string source1 { get; set; }
    }
}
