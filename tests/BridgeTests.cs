/*
 * Runs a drawing out through IfcCommands.Export and reads the same file back with
 * IfcCommands.Import, then checks the import's printed summary of entity counts, names, enabled
 * state and positions.
 */
using System.IO;
using Xunit;

namespace Tests
{
    public class BridgeTests
    {
        // The example plays the CAD host: the drawing goes through IfcClrExporter, the file comes back through IfcClrImporter.
        [Fact]
        public void DrawingExportedThroughTheBridgeComesBackThroughIt()
        {
            var path = Path.Combine(Path.GetTempPath(), "bridge-" + Path.GetRandomFileName() + ".ifc");
            var log = new StringWriter();
            string drawing = "faces name=\"Wall 1\" ifc=IfcWall\n    box 6000 250 3000\nfaces name=Slab ifc=IfcSlab position=0,0,3000\n    box 6000 6000 200\n";
            Assert.True(IfcCommands.Export(drawing, path, log), log.ToString());

            var output = new StringWriter();
            Assert.True(IfcCommands.Import(path, new string[0], output));
            string text = output.ToString();
            Assert.Contains("Walls: 1", text);
            Assert.Contains("Entities: 2, grids: 0", text);
            Assert.Contains("[0] IfcWall \"Wall 1\" enabled", text);
            Assert.Contains("[1] IfcSlab \"Slab\" enabled", text);
            Assert.Contains("position=0,0,3000", text);
            // Import also leaves a text file beside the IFC file, named from its path without
            // ".ifc" plus a fixed suffix.
            Assert.True(File.Exists(path.Substring(0, path.Length - 4) + ". Отчет об импорте.txt"));

            // A path that does not exist makes Import return false instead of throwing.
            Assert.False(IfcCommands.Import(path + ".missing", new string[0], output));
        }
    }
}
