/*
 * Generic pair holding one key and one value of any two types.
 */
namespace Seldetro.Core.Models.Infra
{
    public class KeyValueModel<Tk, Tv>
    { 
        public Tk Key { get; set; }
        public Tv Value { get; set; }
    }
}
