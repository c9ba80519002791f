namespace Calculator202x
{
    public static class Calculator
    {
        /// <summary>
        /// The ayanamsha of a sidereal calculation; sunrise and sunset, and so the Rahukaal, do
        /// not depend on it.
        /// </summary>
        public enum AyanamshName
        {
            Lahiri
        }
    }
}
