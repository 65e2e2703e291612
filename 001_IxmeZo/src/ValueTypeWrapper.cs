namespace IxmeZo
{
    abstract class ValueTypeWrapper
    {
        /// <summary>
        /// Only value types can be wrapped, which is why TV is constrained to struct.
        /// </summary>
        public static ValueTypeWrapper<TV> ValueOf<TV>(TV value) where TV : struct
        {
            return new ValueTypeWrapper<TV>(value);
        }
    }
}
