/*
 * A delegate type for any function that maps one input value to one output value.
 */
namespace Zalrevik
{
    public delegate O TransformerFunc<I, O>(I input);
}
