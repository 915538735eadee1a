namespace ZalteVel
{
    /// <summary>
    /// Identifies a good in a cart by its code and structure; two identifiers with the same code
    /// and structure are equal, so they can key the merge counts.
    /// </summary>
    internal class GoodIdentifier
    {
        public string Code { get; set; }

        public string Structure { get; set; }

        public override bool Equals(object obj)
        {
            return obj is GoodIdentifier other && Code == other.Code && Structure == other.Structure;
        }

        public override int GetHashCode()
        {
            return ((Code?.GetHashCode() ?? 0) * 397) ^ (Structure?.GetHashCode() ?? 0);
        }
    }
}
