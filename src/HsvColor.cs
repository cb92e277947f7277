namespace EvsaNo
{
    /// <summary>
    /// A colour as hue, saturation and value: H in degrees, S and V from 0 to 1.
    /// </summary>
    public struct HsvColor
    {
        public double H;
        public double S;
        public double V;

        public HsvColor(double h, double s, double v)
        {
            this.H = h;
            this.S = s;
            this.V = v;
        }
    }
}
