/*
 * Draws a five-bar signal meter. Bar heights follow SignalStrength, and the fill switches between
 * ConnectedFill and DisconnectedFill as IsConnected changes. The bars are built in OnApplyTemplate
 * inside the template's PART_Container panel, and every property change callback reruns SetVisual
 * to repaint them. SetVisual does nothing until the bars exist, so values set before the template
 * is applied only show once OnApplyTemplate has run.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Shapes;
using System.Windows.Media;

namespace Calvalin.Mbm.Controls
{
    /// <summary>
    /// Templates are expected to supply a StackPanel named PART_Container; without it,
    /// EnforceInstance gives a new panel that is not part of the displayed tree, so the bars are
    /// not shown.
    /// </summary>
    [TemplatePart(Name = "PART_Container", Type = typeof(StackPanel))]
    public class StatusBarControl : Control
    {
        #region StatusBarControl Members
        private StackPanel m_container;
        /// <summary>
        /// Five rectangles, with index 0 the shortest bar; this stays null until InitVisual runs,
        /// and SetVisual relies on that to skip repainting.
        /// </summary>
        private Rectangle[] m_bars;
        #endregion

        #region StatusBarControl Properties

        /// <summary>
        /// All five dependency properties bind two-way by default and follow the same pattern: the
        /// change callback stores the new value and calls SetVisual.
        /// </summary>
        public static readonly DependencyProperty IsConnectedProperty =
            DependencyProperty.Register("IsConnected",
                                        typeof(bool),
                                        typeof(StatusBarControl),
                                        new FrameworkPropertyMetadata()
                                        {
                                            DefaultValue = false,
                                            IsNotDataBindable = false,
                                            BindsTwoWayByDefault = true,
                                            PropertyChangedCallback = new PropertyChangedCallback(OnIsConnectedChanged),
                                        }
                                        );

        public bool IsConnected
        {
            get { return (bool)GetValue(IsConnectedProperty); }
            set { this.SetValue(IsConnectedProperty, value); }
        }

        /// <summary>
        /// Static callback shared by every instance; sender is the control whose IsConnected
        /// changed.
        /// </summary>
        private static void OnIsConnectedChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            StatusBarControl control = (StatusBarControl)sender;
            control.IsConnected = (bool)e.NewValue;
            control.SetVisual();
        }

        /// <summary>
        /// Number of bars shown at full height: 0 or below leaves every bar flat, and 5 or above
        /// raises all five.
        /// </summary>
        public static readonly DependencyProperty SignalStrengthProperty =
            DependencyProperty.Register("SignalStrength",
                                        typeof(int),
                                        typeof(StatusBarControl),
                                        new FrameworkPropertyMetadata()
                                        {
                                            DefaultValue = 0,
                                            IsNotDataBindable = false,
                                            BindsTwoWayByDefault = true,
                                            PropertyChangedCallback = new PropertyChangedCallback(OnSignalStrengthChanged),
                                        }
                                        );

        public int SignalStrength
        {
            get { return (int)GetValue(SignalStrengthProperty); }
            set { this.SetValue(SignalStrengthProperty, value); }
        }

        private static void OnSignalStrengthChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            StatusBarControl control = (StatusBarControl)sender;
            control.SignalStrength = (int)e.NewValue;
            control.SetVisual();
        }

        /// <summary>
        /// Fill used for every bar while IsConnected is true.
        /// </summary>
        public static readonly DependencyProperty ConnectedFillProperty =
            DependencyProperty.Register("ConnectedFill",
                                        typeof(Brush),
                                        typeof(StatusBarControl),
                                        new FrameworkPropertyMetadata()
                                        {
                                            DefaultValue = Brushes.Blue,
                                            IsNotDataBindable = false,
                                            BindsTwoWayByDefault = true,
                                            PropertyChangedCallback = new PropertyChangedCallback(OnConnectedFillChanged),
                                        }
                                        );

        public Brush ConnectedFill
        {
            get { return (Brush)GetValue(ConnectedFillProperty); }
            set { this.SetValue(ConnectedFillProperty, value); }
        }

        private static void OnConnectedFillChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            StatusBarControl control = (StatusBarControl)sender;
            control.ConnectedFill = (Brush)e.NewValue;
            control.SetVisual();
        }

        /// <summary>
        /// Fill used for every bar while IsConnected is false.
        /// </summary>
        public static readonly DependencyProperty DisconnectedFillProperty =
            DependencyProperty.Register("DisconnectedFill",
                                        typeof(Brush),
                                        typeof(StatusBarControl),
                                        new FrameworkPropertyMetadata()
                                        {
                                            DefaultValue = Brushes.Blue,
                                            IsNotDataBindable = false,
                                            BindsTwoWayByDefault = true,
                                            PropertyChangedCallback = new PropertyChangedCallback(OnDisconnectedFillChanged),
                                        }
                                        );

        public Brush DisconnectedFill
        {
            get { return (Brush)GetValue(DisconnectedFillProperty); }
            set { this.SetValue(DisconnectedFillProperty, value); }
        }

        private static void OnDisconnectedFillChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            StatusBarControl control = (StatusBarControl)sender;
            control.DisconnectedFill = (Brush)e.NewValue;
            control.SetVisual();
        }

        /// <summary>
        /// Outline brush copied onto each bar when InitVisual creates it; SetVisual changes only
        /// fills and heights.
        /// </summary>
        public static readonly DependencyProperty StrokeProperty =
            DependencyProperty.Register("Stroke",
                                        typeof(Brush),
                                        typeof(StatusBarControl),
                                        new FrameworkPropertyMetadata()
                                        {
                                            DefaultValue = Brushes.Blue,
                                            IsNotDataBindable = false,
                                            BindsTwoWayByDefault = true,
                                            PropertyChangedCallback = new PropertyChangedCallback(OnStrokeChanged),
                                        }
                                        );

        public Brush Stroke
        {
            get { return (Brush)GetValue(StrokeProperty); }
            set { this.SetValue(StrokeProperty, value); }
        }

        private static void OnStrokeChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            StatusBarControl control = (StatusBarControl)sender;
            control.Stroke = (Brush)e.NewValue;
            control.SetVisual();
        }

        #endregion

        #region StatusBarControl Methods
        /// <summary>
        /// Points the default style key at this type, so the control takes its template from the
        /// theme style keyed by StatusBarControl.
        /// </summary>
        static StatusBarControl()
        {
            //Override the StyleKeyProperty for this control
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(StatusBarControl), new FrameworkPropertyMetadata(typeof(StatusBarControl)));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Must run before InitVisual, which adds the bars to m_container.
            m_container = EnforceInstance<StackPanel>("PART_Container");

            InitVisual();
            // Paints the bars straight away, so property values set before the template was
            // applied take effect.
            SetVisual();
        }

        /// <summary>
        /// Builds five bars 10 units wide with heights 10, 20, 30, 40 and 50. With a margin of 2 on
        /// each side, the tallest bar needs 54, which fits inside the 60-high container. Bottom
        /// alignment makes the bars rise from a common base line.
        /// </summary>
        private void InitVisual()
        {
            m_bars = new Rectangle[5];
            m_container.Height = 60;

            for (int i = 0; i < 5; i++)
            {
                m_bars[i] = new Rectangle();
                m_bars[i].Width = 10;
                m_bars[i].Height = (i + 1) * 10;
                m_bars[i].Margin = new Thickness(2);
                m_bars[i].StrokeThickness = 1.5;
                m_bars[i].Stroke = this.Stroke;
                m_bars[i].VerticalAlignment = VerticalAlignment.Bottom;

                m_container.Children.Add(m_bars[i]);
            }
        }

        /// <summary>
        /// Public so callers can force a repaint; each call recomputes every fill and height from
        /// the current property values.
        /// </summary>
        public void SetVisual()
        {
            if (m_bars != null)
            {
                if (IsConnected)
                {
                    foreach (Rectangle r in m_bars)
                        r.Fill = ConnectedFill;
                }
                else
                {
                    foreach (Rectangle r in m_bars)
                        r.Fill = DisconnectedFill;
                }

                // Every bar is first reset to a 3-unit stub, so bars above the new strength shrink
                // back.
                for (int i = 0; i < 5; i++)
                {
                    m_bars[i].Height = 3;
                }

                // Bar i is raised to full height when SignalStrength is greater than i. For
                // example, a strength of 3 raises bars 0, 1 and 2 to 10, 20 and 30 and leaves bars
                // 3 and 4 at 3.
                for (int i = 0; i < 5; i++)
                {
                    if (SignalStrength > i)
                        m_bars[i].Height = 10 * (i + 1);
                }
            }
        }

        /// <summary>
        /// Returns the named template part as T, or a fresh unattached instance when the part is
        /// missing or of another type, so callers never receive null.
        /// </summary>
        private T EnforceInstance<T>(string partName) where T : FrameworkElement, new()
        {
            T element = this.GetTemplateChild(partName) as T;
            if (element == null)
            {
                element = new T();
            }
            return element;
        }
        #endregion
    }
}
