/*
 * Names easing curve kinds: eight families, each in IN, OUT and IN_OUT form, plus LINEAR.
 */
namespace Easing
{
    public enum TYPE
    {
        IN_QUAD,
        OUT_QUAD,
        IN_OUT_QUAD,
        IN_CUBIC,
        OUT_CUBIC,
        IN_OUT_CUBIC,
        IN_QUART,
        OUT_QUART,
        IN_OUT_QUART,
        IN_QUINT,
        OUT_QUINT,
        IN_OUT_QUINT,
        IN_SINE,
        OUT_SINE,
        IN_OUT_SINE,
        IN_EXP,
        OUT_EXP,
        IN_OUT_EXP,
        IN_CIRC,
        OUT_CIRC,
        IN_OUT_CIRC,
        IN_BOUNCE,
        OUT_BOUNCE,
        IN_OUT_BOUNCE,
        /// <summary>
        /// LINEAR comes last, with the implicit value 24.
        /// </summary>
        LINEAR,
    }
}
