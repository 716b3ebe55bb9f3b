using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BrineBex.ModelEngine.FormTools;
using BrineBex.RenveTia.Objects;
using Xunit;

namespace BrineBex.Tests
{
    public class FormTests
    {
        [Fact]
        public void FirstLoad_CompilesFormsAndRecordsTheAssembly()
        {
            using (ExampleModel model = new ExampleModel())
            {
                model.Connect(true);
                FormEngine engine = new FormEngine(model.ModelFile);
                engine.LoadExistingAssembly();

                Assert.True(File.Exists(Path.Combine(model.Folder, "CricketClub", "BrineBex.GeneratedForms.CricketClub.dll")));
                Assert.Contains("Assembly=\"BrineBex.GeneratedForms.CricketClub.dll\"", File.ReadAllText(model.ModelFile));
                new FormEngine(model.ModelFile).LoadExistingAssembly();
                UserControl club = engine.LoadControl(engine.GetDefinitionByFolderName("Club").Name);
                Assert.IsAssignableFrom<GeneratedForm>(club);
            }
        }
    }
}
