namespace GalroTia.Linguistics
{
    public class SpellLicense
    {
        /// <summary>
        /// Protected constructor, so instances can only come from derived types.
        /// </summary>
        protected SpellLicense()
        {
        }
    }
}
