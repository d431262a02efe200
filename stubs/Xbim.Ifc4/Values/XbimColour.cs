// Stand-in for the xBIM toolkit (Xbim.Ifc.XbimColour): written from the calls in 003_dormeTro, not the toolkit's source.
using Xbim.Ifc4.Interfaces;

namespace Xbim.Ifc
{
    /// <summary>A named RGBA colour (components 0..1) with the lighting factors of the surface style it was read from.</summary>
    public class XbimColour
    {
        public XbimColour()
        {
            Alpha = 1;
        }

        public XbimColour(string name, double red, double green, double blue, double alpha = 1.0)
        {
            Name = name;
            Red = (float)red;
            Green = (float)green;
            Blue = (float)blue;
            Alpha = (float)alpha;
        }

        public XbimColour(IIfcColourRgb colour, double opacity = 1.0, double diffuse = 1.0, double specular = 0, double transmission = 0, double reflectance = 0)
            : this(colour.Name.HasValue ? (string)colour.Name.Value : null, colour.Red, colour.Green, colour.Blue, opacity)
        {
            DiffuseFactor = (float)diffuse;
            SpecularFactor = (float)specular;
            TransmissionFactor = (float)transmission;
            ReflectionFactor = (float)reflectance;
        }

        public string Name { get; set; }
        public float Red { get; set; }
        public float Green { get; set; }
        public float Blue { get; set; }
        public float Alpha { get; set; }
        public float DiffuseFactor { get; }
        public float SpecularFactor { get; }
        public float TransmissionFactor { get; }
        public float ReflectionFactor { get; }
    }
}
