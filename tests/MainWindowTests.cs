using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace BrineBex.Tests
{
    public class MainWindowTests
    {
        internal static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        [Fact]
        public void WithoutModel_ModelCommandsAreDisabled()
        {
            using (Form window = new global::BrineBex.BrineBex())
            {
                foreach (string name in new[] { "closeToolStripMenuItem", "importToolStripMenuItem", "exportToolStripMenuItem", "optionsToolStripMenuItem" })
                    Assert.False(Field<ToolStripMenuItem>(window, name).Enabled, name);
                foreach (string name in new[] { "tsb_Item_Add", "tsb_Item_Delete", "tsb_Export", "tsb_Control_Save", "tsb_Control_Cancel", "tsb_ReportsView" })
                    Assert.False(Field<ToolStripButton>(window, name).Enabled, name);
            }
        }

        [Fact]
        public void RecentModels_FollowRegistryKeys()
        {
            string name = "Test" + Guid.NewGuid().ToString("N");
            GlobalRegistrySettings.CreateNewModelKey(name, "/tmp/" + name + ".esm");
            try
            {
                GlobalRegistrySettings.Load();
                int index = Array.IndexOf(GlobalRegistrySettings.ModelNames, name);
                Assert.True(index >= 0);
                Assert.Equal("/tmp/" + name + ".esm", GlobalRegistrySettings.ModelPaths[index]);
                using (Form window = new global::BrineBex.BrineBex())
                    Assert.Contains(Field<ToolStripMenuItem>(window, "recentToolStripMenuItem").DropDownItems.Cast<ToolStripItem>(), i => i.Text == name);
            }
            finally
            {
                GlobalRegistrySettings.DeleteModelKey(name);
            }
            GlobalRegistrySettings.Load();
            Assert.DoesNotContain(name, GlobalRegistrySettings.ModelNames);
        }
    }
}
