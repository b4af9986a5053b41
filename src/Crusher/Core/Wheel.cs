namespace Crusher.Core
{
    /// <summary>
    /// The crusher wheel; TurboPower multiplies income while turbo is active.
    /// </summary>
    public class Wheel
    {
        public float TurboPower = 2f;
    }
}
