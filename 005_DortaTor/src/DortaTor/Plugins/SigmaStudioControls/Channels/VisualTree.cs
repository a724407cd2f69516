/*
 * Finds the nearest ancestor of type Parent. It follows logical parents through content elements
 * until it reaches a Visual or Visual3D, then follows visual parents recursively. It returns null
 * when the chain ends without a match.
 */
using System.Windows;

namespace DortaTor.Plugins.SigmaStudioControls.Channels
{
    public class VisualTree
    {
        public Parent FindParent<Parent>(DependencyObject child) where Parent : DependencyObject
        {
            DependencyObject obj = (DependencyObject)child;
            // Content elements such as text runs have no visual parent, so they are walked through
            // their logical Parent until a visual is reached.
            while (!(obj is System.Windows.Media.Visual || obj is System.Windows.Media.Media3D.Visual3D))
            {
                if (obj is Parent || obj == null)
                    return obj as Parent;

                obj = (obj as FrameworkContentElement).Parent;
            }
            obj = System.Windows.Media.VisualTreeHelper.GetParent(obj);
            if (obj is Parent || obj == null)
                return obj as Parent;
            else
                return this.FindParent<Parent>(obj);
        }
    }
}
