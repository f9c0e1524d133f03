/*
 * Wraps a bool in an object so several holders share one value.
 */
namespace RalroVo
{
    public class TBoolWrapper
    {
        public bool Value {get;set;}

        public TBoolWrapper(bool value)
        {
            this.Value = value;
        }
    }
}
