using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace SupportToolControlLibrary
{
    /// <summary>
    /// A busy indicator: a broken ring that turns for as long as the control is visible, so a
    /// caller shows it while work runs and hides it when the work is done.
    /// </summary>
    public class CircularProgressBar : UserControl
    {
        private readonly RotateTransform rotation = new RotateTransform();

        public CircularProgressBar()
        {
            Width = 20;
            Height = 20;
            Ellipse ring = new Ellipse();
            ring.Stroke = Brushes.SteelBlue;
            ring.StrokeThickness = 3;
            // Lengths in stroke thicknesses: a long arc and a gap, about once round a 20 wide ring.
            ring.StrokeDashArray = new DoubleCollection(new double[] { 12, 6 });
            ring.RenderTransformOrigin = new Point(0.5, 0.5);
            ring.RenderTransform = rotation;
            Content = ring;
            IsVisibleChanged += (sender, e) => turn((bool)e.NewValue);
        }

        private void turn(bool on)
        {
            if (on)
            {
                DoubleAnimation spin = new DoubleAnimation(0, 360, TimeSpan.FromSeconds(1));
                spin.RepeatBehavior = RepeatBehavior.Forever;
                rotation.BeginAnimation(RotateTransform.AngleProperty, spin);
            }
            else rotation.BeginAnimation(RotateTransform.AngleProperty, null);
        }
    }
}
