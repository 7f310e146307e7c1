/*
 * Checks that ToAddinDragEventArgs copies key state, position and both effects, and wraps the data
 * in a DataObjectByRef that still yields the dragged string.
 */
using System.Windows.Forms;
using Xunit;

namespace ZALRELIN.Addins.Tests
{
    public class AddinDragEventArgsHelperTests
    {
        [Fact]
        public void CopiesTheValuesAndWrapsTheDataByReference()
        {
            DataObject data = new DataObject("dragged text");
            // Order is data, key state, x, y, allowed effect, effect; distinct values make a
            // swapped field fail its assertion.
            DragEventArgs e = new DragEventArgs(data, 8, 10, 20, DragDropEffects.Copy | DragDropEffects.Move, DragDropEffects.Move);

            AddinDragEventArgs addinArgs = e.ToAddinDragEventArgs();

            Assert.Equal(8, addinArgs.KeyState);
            Assert.Equal(10, addinArgs.X);
            Assert.Equal(20, addinArgs.Y);
            Assert.Equal(DragDropEffects.Copy | DragDropEffects.Move, addinArgs.AllowedEffect);
            Assert.Equal(DragDropEffects.Move, addinArgs.Effect);
            Assert.IsType<DataObjectByRef>(addinArgs.Data);
            Assert.Equal("dragged text", addinArgs.Data.GetData(typeof(string)));
        }
    }
}
