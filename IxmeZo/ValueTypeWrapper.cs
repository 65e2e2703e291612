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

    /// <summary>
    /// A boxed value that stays shared when the tuple holding it is copied.
    /// </summary>
    class ValueTypeWrapper<TV> : ValueTypeWrapper where TV : struct
    {
        public ValueTypeWrapper(TV value)
        {
            Value = value;
        }

        public TV Value { get; set; }
    }
}
