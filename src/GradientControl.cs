using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Shapes;
using System.Linq;
using System.Windows.Controls.Primitives;
using System.Collections.Generic;

namespace EvsaNo
{
    /// <summary>
    /// Edits one stop collection that both a linear and a radial brush read. The colour picker sets
    /// the colour of the selected stop. Every PART_ element fetched in OnApplyTemplate is required.
    /// </summary>
    public class GradientControl : Control
    {
        #region Private Fields
        private Slider m_ColorSlider;
        private static readonly string ColorSliderName = "PART_ColorSlider";
        private FrameworkElement m_ColorDetail;
        private static readonly string ColorDetailName = "PART_ColorDetail";
        private Path m_ColorMarker;
        /// <summary>
        /// The marker's RenderTransform; the marker is moved by setting X and Y here, in pixels of
        /// the picker area.
        /// </summary>
        private TranslateTransform markerTransform = new TranslateTransform();
        private static readonly string ColorMarkerName = "PART_ColorMarker";
        private ComboBox m_GradientTypeCombo;
        private ComboBox m_InterpModeCombo;
        private ComboBox m_SpreadMethodCombo;
        private static readonly string GradientTypeComboName = "PART_GradientTypeCombo";
        private Canvas m_GradientDetailsLinearGrid;
        private Border m_GradientDetailsLinearBorder;
        private Thumb m_GradientDetailsLinearTopThumb;
        private TranslateTransform GradientDetailsLinearTopThumbTransform = new TranslateTransform();
        private Thumb m_GradientDetailsLinearBottomThumb;
        private TranslateTransform GradientDetailsLinearBottomThumbTransform = new TranslateTransform();
        private TextBox m_GradientStartPointBox;
        private TextBox m_GradientEndPointBox;
        private Border m_GradientStopSlider;
        private Canvas m_GradientStopDeatils;
        private TextBlock m_Gradient_DetailsOffsetText;
        private TextBlock m_Gradient_DetailsColorText;
        private Button m_AddGradientstopButton;
        private Button m_RemoveGradientstopButton;
        private TextBox m_GradientDetailsStopAddBox;
        private TextBox m_GradientDetailsStopRemoveBox;
        private Canvas m_GradientDetailsRadialGrid;
        private Border m_GradientDetailsRadialBorder;
        private Thumb m_GradientDetailsRadialTopThumb;
        private Thumb m_GradientDetailsRadialBottomThumb;
        private Ellipse m_GradientDetailsRadialEllipse;
        private Thumb m_GradientDetailsRadialCenterThumb;
        private TextBox m_GradientRadialCenterPointBox;
        /// <summary>
        /// Marker position as a 0..1 fraction of the picker area (saturation, 1 − value). Null
        /// while no position applies.
        /// </summary>
        private Point? m_ColorPosition;
        private Color m_color;
        private LinearGradientBrush m_LinearBrush;
        private RadialGradientBrush m_RadialBrush;
        /// <summary>
        /// True when a hex change comes from outside and must be parsed. DetermineColor sets it
        /// false while publishing a colour it computed itself.
        /// </summary>
        private bool shouldFindPoint = true;
        /// <summary>
        /// True only between OnApplyTemplate and the next template change; it gates marker updates
        /// from hex changes.
        /// </summary>
        private bool templateApplied;
        private bool isAlphaChange = false;
        /// <summary>
        /// Canvas positions of the linear thumbs, in pixels of the linear grid.
        /// </summary>
        private Point GradientTopThumbLocation { get; set; }
        private Point GradientBottomThumbLocation { get; set; }
        /// <summary>
        /// One collection read by the linear brush, the stop slider preview and the radial brush
        /// made on switching to radial. It is replaced, not cleared, when the gradient type
        /// changes.
        /// </summary>
        GradientStopCollection m_GradientBrushStopCollection;
        #endregion
        #region Public Enum's
        /// <summary>
        /// The two choices of the gradient type box, in its index order.
        /// </summary>
        public enum GradientBrushType
        {
            Linear,
            Radial
        }
        #endregion
        #region Dependency Property Registrations
        //  Creates routed event
        public static readonly RoutedEvent SelectedBrushChangedEvent =
            EventManager.RegisterRoutedEvent("SelectedBrushChanged", RoutingStrategy.Bubble,
                typeof(RoutedPropertyChangedEventHandler<Brush>), typeof(GradientControl));

        public static readonly RoutedEvent SelectedColorChangedEvent =
            EventManager.RegisterRoutedEvent("SelectedColorChanged", RoutingStrategy.Bubble,
                typeof(RoutedPropertyChangedEventHandler<Color>), typeof(GradientControl));

        /// <summary>
        /// Defaults to Transparent, so the constructor's White is a real change.
        /// </summary>
        public static readonly DependencyProperty SelectedColorProperty =
            DependencyProperty.Register("SelectedColor", typeof(Color), typeof(GradientControl), new PropertyMetadata(Colors.Transparent, SelectedColor_Changed));

        public static readonly DependencyProperty SelectedLinearBrushProperty =
            DependencyProperty.Register("SelectedLinearBrush", typeof(LinearGradientBrush), typeof(GradientControl), new PropertyMetadata(null, SelectedBrush_Changed));

        public static readonly DependencyProperty SelectedRadialBrushProperty =
            DependencyProperty.Register("SelectedRadialBrush", typeof(RadialGradientBrush), typeof(GradientControl), new PropertyMetadata(null, SelectedBrush_Changed));

        public static readonly DependencyProperty SelectedGradientStopProperty =
            DependencyProperty.Register("SelectedGradientStop", typeof(GradientStop), typeof(GradientControl), new PropertyMetadata(null));

        /// <summary>
        /// The 255 defaults of A, R, G and B and the hex default all describe the white the
        /// constructor starts from.
        /// </summary>
        public static readonly DependencyProperty AProperty =
            DependencyProperty.Register("A", typeof(byte), typeof(GradientControl),
                new PropertyMetadata((byte)255, AChanged));

        public static readonly DependencyProperty RProperty =
            DependencyProperty.Register("R", typeof(byte), typeof(GradientControl),
                new PropertyMetadata((byte)255, RChanged));

        public static readonly DependencyProperty GProperty =
            DependencyProperty.Register("G", typeof(byte), typeof(GradientControl),
                new PropertyMetadata((byte)255, GChanged));

        public static readonly DependencyProperty BProperty =
            DependencyProperty.Register("B", typeof(byte), typeof(GradientControl),
                new PropertyMetadata((byte)255, BChanged));

        public static readonly DependencyProperty HexadecimalStringProperty =
            DependencyProperty.Register("HexadecimalString", typeof(string), typeof(GradientControl),
                new PropertyMetadata("#FFFFFFFF", HexadecimalStringChanged));

        public static readonly DependencyProperty StartPointProperty =
            DependencyProperty.Register("StartPoint", typeof(Point), typeof(GradientControl), new PropertyMetadata(new Point(0d, 0d)));

        /// <summary>
        /// Defaults to (0, 0) like StartPoint; the constructor and the switch to linear set it to
        /// (1, 1).
        /// </summary>
        public static readonly DependencyProperty EndPointProperty =
            DependencyProperty.Register("EndPoint", typeof(Point), typeof(GradientControl), new PropertyMetadata(new Point(0d, 0d)));

        /// <summary>
        /// X1, Y1, X2 and Y2 are pixel coordinates in the linear grid, taken from the thumb
        /// positions.
        /// </summary>
        public static readonly DependencyProperty X1Property =
            DependencyProperty.Register("X1", typeof(double), typeof(GradientControl), new PropertyMetadata(0d));

        public static readonly DependencyProperty X2Property =
            DependencyProperty.Register("X2", typeof(double), typeof(GradientControl), new PropertyMetadata(0d));

        public static readonly DependencyProperty Y1Property =
            DependencyProperty.Register("Y1", typeof(double), typeof(GradientControl), new PropertyMetadata(0d));

        public static readonly DependencyProperty Y2Property =
            DependencyProperty.Register("Y2", typeof(double), typeof(GradientControl), new PropertyMetadata(0d));

        /// <summary>
        /// Center and GradientOrigin are 0..1 fractions, with 0.5 at the middle.
        /// </summary>
        public static readonly DependencyProperty CenterProperty =
            DependencyProperty.Register("Center", typeof(Point), typeof(GradientControl), new PropertyMetadata(new Point(0.5d, 0.5d)));

        public static readonly DependencyProperty GradientOriginProperty =
            DependencyProperty.Register("GradientOrigin", typeof(Point), typeof(GradientControl), new PropertyMetadata(new Point(0.5d, 0.5d)));

        /// <summary>
        /// Radii default to 0 and are set to 0.5 when switching to radial.
        /// </summary>
        public static readonly DependencyProperty RadiusXProperty =
            DependencyProperty.Register("RadiusX", typeof(double), typeof(GradientControl), new PropertyMetadata(0d));

        public static readonly DependencyProperty RadiusYProperty =
            DependencyProperty.Register("RadiusY", typeof(double), typeof(GradientControl), new PropertyMetadata(0d));

        public static readonly DependencyProperty SpreadMethodProperty =
            DependencyProperty.Register("SpreadMethod", typeof(GradientSpreadMethod), typeof(GradientControl), new PropertyMetadata(GradientSpreadMethod.Pad));

        public static readonly DependencyProperty InterpolationModeProperty =
            DependencyProperty.Register("InterpolationMode", typeof(ColorInterpolationMode), typeof(GradientControl), new PropertyMetadata(ColorInterpolationMode.SRgbLinearInterpolation));

        #endregion
        #region Constructors
        /// <summary>
        /// The template with all PART_ elements comes from the default style keyed by this type.
        /// </summary>
        static GradientControl()
        {
            //  Overrides the Metadata for Base class to GradientControl
            DefaultStyleKeyProperty.OverrideMetadata(typeof(GradientControl),
                new FrameworkPropertyMetadata(typeof(GradientControl)));
        }

        public GradientControl()
        {
            // False until OnApplyTemplate, so hex changes in the meantime do not try to move the
            // marker.
            templateApplied = false;
            m_color = Colors.White;
            m_LinearBrush = new LinearGradientBrush();
            m_RadialBrush = new RadialGradientBrush();
            shouldFindPoint = true;
            // White equals the 255 defaults of A, R, G and B, so these sets raise no channel
            // callbacks.
            this.SetValue(AProperty, m_color.A);
            this.SetValue(RProperty, m_color.R);
            this.SetValue(GProperty, m_color.G);
            this.SetValue(BProperty, m_color.B);
            // SelectedColor defaults to Transparent, so this raises SelectedColorChanged. No stop
            // is selected yet, so no template part is touched.
            this.SetValue(SelectedColorProperty, m_color);

            m_GradientBrushStopCollection = new GradientStopCollection();
            // The collection is attached before the stops are added; the brush reads the same
            // collection, so the additions show in it.
            m_LinearBrush.GradientStops = m_GradientBrushStopCollection;

            m_GradientBrushStopCollection.Add(new GradientStop() { Color = (Color)ColorConverter.ConvertFromString("#FFFFFFFF"), Offset = 0 });
            m_GradientBrushStopCollection.Add(new GradientStop() { Color = (Color)ColorConverter.ConvertFromString("#FF000000"), Offset = 1 });

            this.SetValue(StartPointProperty, new Point(0d, 0d));
            // A diagonal from the top-left to the bottom-right corner of the brushed area.
            this.SetValue(EndPointProperty, new Point(1d, 1d));
            this.SetValue(SelectedLinearBrushProperty, m_LinearBrush);
            this.SetValue(SelectedRadialBrushProperty, m_RadialBrush);

            // Brush points are copied from the properties, not bound, so every later change to
            // StartPoint or EndPoint is copied over by hand.
            SelectedLinearBrush.StartPoint = StartPoint;
            SelectedLinearBrush.EndPoint = EndPoint;

            this.SetValue(SelectedBrushTypeProperty, GradientBrushType.Linear);
        }
        #endregion
        #region Overriden Methods
        /// <summary>
        /// Called when Template is Changed
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Each PART_ element must be present with this type. Otherwise the as cast leaves the
            // field null and the wiring below throws NullReferenceException.
            m_ColorDetail = GetTemplateChild(ColorDetailName) as FrameworkElement;
            m_ColorMarker = GetTemplateChild(ColorMarkerName) as Path;
            m_ColorSlider = GetTemplateChild(ColorSliderName) as Slider;
            m_GradientTypeCombo = GetTemplateChild(GradientTypeComboName) as ComboBox;
            m_InterpModeCombo = GetTemplateChild("PART_InterpModeCombo") as ComboBox;
            m_SpreadMethodCombo = GetTemplateChild("PART_SpreadMethodCombo") as ComboBox;
            m_GradientDetailsLinearGrid = GetTemplateChild("PART_GradientDetailsLinearGrid") as Canvas;
            m_GradientDetailsLinearBorder = GetTemplateChild("PART_GradientDetailsLinearBorder") as Border;
            m_GradientDetailsLinearTopThumb = GetTemplateChild("PART_GradientDetailsLinearTopThumb") as Thumb;
            m_GradientDetailsLinearBottomThumb = GetTemplateChild("PART_GradientDetailsLinearBottomThumb") as Thumb;
            m_GradientStartPointBox = GetTemplateChild("PART_GradientStartPointBox") as TextBox;
            m_GradientEndPointBox = GetTemplateChild("PART_GradientEndPointBox") as TextBox;
            m_GradientStopSlider = GetTemplateChild("PART_GradientStopSlider") as Border;
            m_GradientStopDeatils = GetTemplateChild("PART_GradientStopDeatils") as Canvas;
            m_Gradient_DetailsOffsetText = GetTemplateChild("PART_Gradient_DetailsOffsetText") as TextBlock;
            m_Gradient_DetailsColorText = GetTemplateChild("PART_Gradient_DetailsColorText") as TextBlock;
            m_AddGradientstopButton = GetTemplateChild("PART_AddGradientstopButton") as Button;
            m_RemoveGradientstopButton = GetTemplateChild("PART_RemoveGradientstopButton") as Button;
            m_GradientDetailsStopAddBox = GetTemplateChild("PART_GradientDetailsStopAddBox") as TextBox;
            m_GradientDetailsStopRemoveBox = GetTemplateChild("PART_GradientDetailsStopRemoveBox") as TextBox;
            m_GradientDetailsRadialGrid = GetTemplateChild("PART_GradientDetailsRadialGrid") as Canvas;
            m_GradientDetailsRadialBorder = GetTemplateChild("PART_GradientDetailsRadialBorder") as Border;
            m_GradientDetailsRadialTopThumb = GetTemplateChild("PART_GradientDetailsRadialTopThumb") as Thumb;
            m_GradientDetailsRadialBottomThumb = GetTemplateChild("PART_GradientDetailsRadialBottomThumb") as Thumb;
            m_GradientDetailsRadialEllipse = GetTemplateChild("PART_GradientDetailsRadialEllipse") as Ellipse;
            m_GradientDetailsRadialCenterThumb = GetTemplateChild("PART_GradientDetailsRadialCenterThumb") as Thumb;
            m_GradientRadialCenterPointBox = GetTemplateChild("PART_GradientRadialCenterPointBox") as TextBox;

            m_ColorSlider.ValueChanged += BaseColorChanged;
            // The marker is moved by editing markerTransform, assigned here; the 0.5 origin pivots
            // it around its centre.
            m_ColorMarker.RenderTransform = markerTransform;
            m_GradientDetailsLinearTopThumb.RenderTransform = GradientDetailsLinearTopThumbTransform;
            m_GradientDetailsLinearTopThumb.RenderTransformOrigin = new Point(0.5d, 0.5d);
            m_GradientDetailsLinearBottomThumb.RenderTransform = GradientDetailsLinearBottomThumbTransform;
            m_GradientDetailsLinearBottomThumb.RenderTransformOrigin = new Point(0.5d, 0.5d);
            m_ColorMarker.RenderTransformOrigin = new Point(0.5d, 0.5d);
            m_ColorDetail.MouseLeftButtonDown += OnMouseLeftButtonDown;
            m_ColorDetail.PreviewMouseMove += OnMouseMove;
            m_ColorDetail.SizeChanged += ColorDetailSizeChanged;
            m_GradientTypeCombo.SelectionChanged += m_GradientTypeCombo_SelectionChanged;
            m_InterpModeCombo.SelectionChanged += m_InterpModeCombo_SelectionChanged;
            m_SpreadMethodCombo.SelectionChanged += m_SpreadMethodCombo_SelectionChanged;
            m_GradientDetailsLinearGrid.SizeChanged += m_GradientDetailsLinearGrid_SizeChanged;
            m_GradientDetailsLinearGrid.PreviewMouseMove += m_GradientDetailsLinearGrid_PreviewMouseMove;
            m_GradientDetailsLinearTopThumb.DragDelta += m_GradientDetailsLinearTopThumb_DragDelta;
            m_GradientDetailsLinearBottomThumb.DragDelta += m_GradientDetailsLinearBottomThumb_DragDelta;
            m_GradientStopDeatils.PreviewMouseLeftButtonDown += m_GradientStopDeatils_PreviewMouseLeftButtonDown;
            m_AddGradientstopButton.Click += m_AddGradientstopButton_Click;
            m_RemoveGradientstopButton.Click += m_RemoveGradientstopButton_Click;
            m_GradientDetailsStopAddBox.TextChanged += m_GradientDetailsStopAddBox_TextChanged;
            m_GradientDetailsStopAddBox.GotFocus += m_GradientDetailsStopAddBox_GotFocus;
            m_GradientDetailsStopRemoveBox.TextChanged += m_GradientDetailsStopRemoveBox_TextChanged;
            // Both stop boxes use the add box's focus handler.
            m_GradientDetailsStopRemoveBox.GotFocus += m_GradientDetailsStopAddBox_GotFocus;
            m_GradientDetailsRadialGrid.PreviewMouseLeftButtonDown += m_GradientDetailsRadialGrid_PreviewMouseLeftButtonDown;
            m_GradientDetailsRadialCenterThumb.DragDelta += m_GradientDetailsRadialCenterThumb_DragDelta;
            m_GradientDetailsRadialTopThumb.DragDelta += m_GradientDetailsRadialTopThumb_DragDelta;
            m_GradientDetailsRadialBottomThumb.DragDelta += m_GradientDetailsRadialBottomThumb_DragDelta;
            m_GradientStartPointBox.LostFocus += m_GradientStartPointBox_LostFocus;
            m_GradientEndPointBox.LostFocus += m_GradientEndPointBox_LostFocus;
            m_GradientRadialCenterPointBox.LostFocus += m_GradientRadialCenterPointBox_LostFocus;

            // From here on, hex changes may move the marker.
            templateApplied = true;
            shouldFindPoint = true;
            isAlphaChange = false;

            // Setting Source loads the Aero theme dictionary at once, so the
            // PresentationFramework.Aero assembly must be loadable. The two buttons then take
            // their look from it.
            ResourceDictionary buttonStyles = new ResourceDictionary();
            buttonStyles.Source = new Uri("/PresentationFramework.Aero;component/themes/Aero.NormalColor.xaml", UriKind.Relative);

            m_AddGradientstopButton.Resources = buttonStyles;
            m_RemoveGradientstopButton.Resources = buttonStyles;

            // The grid's SizeChanged handler sets the real line coordinates once the grid has a
            // size.
            this.SetValue(X1Property, 0d);
            this.SetValue(X2Property, 0d);
            this.SetValue(Y1Property, 0d);
            this.SetValue(Y2Property, 0d);

            // Spread method and interpolation come from the properties, which keep their values
            // across template changes.
            SelectedLinearBrush.SpreadMethod = SpreadMethod;
            SelectedLinearBrush.ColorInterpolationMode = InterpolationMode;

            this.GradientTopThumbLocation = new Point(0d, 0d);
            // RenderSize may still be zero before the first layout. The grid's SizeChanged handler
            // recomputes both locations from StartPoint and EndPoint.
            this.GradientBottomThumbLocation = new Point(m_GradientDetailsLinearGrid.RenderSize.Width, m_GradientDetailsLinearGrid.RenderSize.Height);

            SelectedColor = m_color;

            LinearGradientBrush lgb = new LinearGradientBrush();
            lgb.StartPoint = StartPoint;
            lgb.EndPoint = EndPoint;
            lgb.GradientStops = m_GradientBrushStopCollection;
            // The preview slider reads the same stop collection as the linear brush.
            m_GradientStopSlider.Background = lgb;
            UpdateLinearBrushGradientStopThumb();
            // Select the stop with the lowest offset; OrderBy(...).First() needs at least one
            // stop.
            this.SetValue(SelectedGradientStopProperty, m_GradientBrushStopCollection.OrderBy(b => b.Offset).First());
        }

        protected override void OnTemplateChanged(ControlTemplate oldTemplate, ControlTemplate newTemplate)
        {
            // Cleared before the old parts are released, so hex changes before the next
            // OnApplyTemplate skip the marker update.
            templateApplied = false;
            if (oldTemplate != null)
            {
                // Detach from the old template's parts so they stop calling into this control.
                m_ColorSlider.ValueChanged -= BaseColorChanged;
                m_ColorDetail.MouseLeftButtonDown -= OnMouseLeftButtonDown;
                m_ColorDetail.PreviewMouseMove -= OnMouseMove;
                m_ColorDetail.SizeChanged -= ColorDetailSizeChanged;
                m_GradientDetailsLinearGrid.SizeChanged -= m_GradientDetailsLinearGrid_SizeChanged;
                m_GradientDetailsLinearGrid.PreviewMouseMove -= m_GradientDetailsLinearGrid_PreviewMouseMove;

                m_ColorDetail = null;
                m_ColorMarker = null;
                m_ColorSlider = null;
                m_GradientDetailsLinearGrid = null;
                m_GradientDetailsLinearBottomThumb = null;
                m_GradientDetailsLinearTopThumb = null;
            }
            base.OnTemplateChanged(oldTemplate, newTemplate);
        }
        #endregion
        #region Properties
        /// <summary>
        /// Color currently selected in color picker
        /// </summary>
        public Color SelectedColor
        {
            //  Get the Value of a DependencyProperty
            get { return (Color)GetValue(SelectedColorProperty); }
            //  Set the Value of a DependencyProperty
            set { SetValue(SelectedColorProperty, value); }
        }
        /// <summary>
        /// Gets or sets the selected linear brush.
        /// </summary>
        /// <value>The selected linear brush.</value>
        public LinearGradientBrush SelectedLinearBrush
        {
            get { return (LinearGradientBrush)GetValue(SelectedLinearBrushProperty); }
            set { SetValue(SelectedLinearBrushProperty, value); }
        }
        /// <summary>
        /// Gets or sets the selected radial brush.
        /// </summary>
        /// <value>The selected radial brush.</value>
        public RadialGradientBrush SelectedRadialBrush
        {
            get { return (RadialGradientBrush)GetValue(SelectedRadialBrushProperty); }
            set { SetValue(SelectedRadialBrushProperty, value); }
        }
        /// <summary>
        /// Gets or sets the selected gradient stop.
        /// </summary>
        /// <value>The selected gradient stop.</value>
        public GradientStop SelectedGradientStop
        {
            get { return (GradientStop)GetValue(SelectedGradientStopProperty); }
            set { SetValue(SelectedGradientStopProperty, value); }
        }
        /// <summary>
        /// Gets or sets the alpha of selected color
        /// </summary>
        /// <value>The a.</value>
        public byte A
        {
            //  Get the Value of a DependencyProperty
            get { return (byte)GetValue(AProperty); }
            //  Set the Value of a DependencyProperty
            set { SetValue(AProperty, value); }
        }
        /// <summary>
        /// Gets or sets the red component value of selected color
        /// </summary>
        /// <value>The r.</value>
        public byte R
        {
            //  Get the Value of a DependencyProperty
            get { return (byte)GetValue(RProperty); }
            //  Set the Value of a DependencyProperty
            set { SetValue(RProperty, value); }
        }
        /// <summary>
        /// Gets or sets the green component value of selected color
        /// </summary>
        /// <value>The g.</value>
        public byte G
        {
            //  Get the Value of a DependencyProperty
            get { return (byte)GetValue(GProperty); }
            //  Set the Value of a DependencyProperty
            set { SetValue(GProperty, value); }
        }
        /// <summary>
        /// Gets or sets the blue component value of selected color
        /// </summary>
        /// <value>The b.</value>
        public byte B
        {
            //  Get the Value of a DependencyProperty
            get { return (byte)GetValue(BProperty); }
            //  Set the Value of a DependencyProperty
            set { SetValue(BProperty, value); }
        }
        /// <summary>
        /// Gets or sets a string containing A, R, G and B values of selected color in hexadecimal
        /// </summary>
        /// <value>The hexadecimal string.</value>
        public string HexadecimalString
        {
            //  Get the Value of a DependencyProperty
            get { return (string)GetValue(HexadecimalStringProperty); }
            //  Set the Value of a DependencyProperty
            set { SetValue(HexadecimalStringProperty, value); }
        }
        /// <summary>
        /// Gets or sets the start point.
        /// </summary>
        /// <value>The start point.</value>
        public Point StartPoint
        {
            //  Get the Value of a DependencyProperty
            get { return (Point)GetValue(StartPointProperty); }
            //  Set the Value of a DependencyProperty
            set { SetValue(StartPointProperty, value); }
        }
        /// <summary>
        /// Gets or sets the end point.
        /// </summary>
        /// <value>The end point.</value>
        public Point EndPoint
        {
            //  Get the Value of a DependencyProperty
            get { return (Point)GetValue(EndPointProperty); }
            //  Set the Value of a DependencyProperty
            set { SetValue(EndPointProperty, value); }
        }
        /// <summary>
        /// Gets or sets the x1.
        /// </summary>
        /// <value>The x1.</value>
        public double X1
        {
            //  Get the Value of a DependencyProperty
            get { return (double)GetValue(X1Property); }
            //  Set the Value of a DependencyProperty
            set { SetValue(X1Property, value); }
        }
        /// <summary>
        /// Gets or sets the x2.
        /// </summary>
        /// <value>The x2.</value>
        public double X2
        {
            //  Get the Value of a DependencyProperty
            get { return (double)GetValue(X2Property); }
            //  Set the Value of a DependencyProperty
            set { SetValue(X2Property, value); }
        }
        /// <summary>
        /// Gets or sets the y1.
        /// </summary>
        /// <value>The y1.</value>
        public double Y1
        {
            //  Get the Value of a DependencyProperty
            get { return (double)GetValue(Y1Property); }
            //  Set the Value of a DependencyProperty
            set { SetValue(Y1Property, value); }
        }
        /// <summary>
        /// Gets or sets the y2.
        /// </summary>
        /// <value>The y2.</value>
        public double Y2
        {
            //  Get the Value of a DependencyProperty
            get { return (double)GetValue(Y2Property); }
            //  Set the Value of a DependencyProperty
            set { SetValue(Y2Property, value); }
        }
        /// <summary>
        /// Gets or sets the center.
        /// </summary>
        /// <value>The center.</value>
        public Point Center
        {
            //  Get the Value of a DependencyProperty
            get { return (Point)GetValue(CenterProperty); }
            //  Set the Value of a DependencyProperty
            set { SetValue(CenterProperty, value); }
        }
        /// <summary>
        /// Gets or sets the gradient origin.
        /// </summary>
        /// <value>The gradient origin.</value>
        public Point GradientOrigin
        {
            //  Get the Value of a DependencyProperty
            get { return (Point)GetValue(GradientOriginProperty); }
            //  Set the Value of a DependencyProperty
            set { SetValue(GradientOriginProperty, value); }
        }
        /// <summary>
        /// Gets or sets the radius X.
        /// </summary>
        /// <value>The radius X.</value>
        public double RadiusX
        {
            //  Get the Value of a DependencyProperty
            get { return (double)GetValue(RadiusXProperty); }
            //  Set the Value of a DependencyProperty
            set { SetValue(RadiusXProperty, value); }
        }
        /// <summary>
        /// Gets or sets the radius Y.
        /// </summary>
        /// <value>The radius Y.</value>
        public double RadiusY
        {
            //  Get the Value of a DependencyProperty
            get { return (double)GetValue(RadiusYProperty); }
            //  Set the Value of a DependencyProperty
            set { SetValue(RadiusYProperty, value); }
        }
        /// <summary>
        /// Gets or sets the spread method.
        /// </summary>
        /// <value>The spread method.</value>
        public GradientSpreadMethod SpreadMethod
        {
            //  Get the Value of a DependencyProperty
            get { return (GradientSpreadMethod)GetValue(SpreadMethodProperty); }
            //  Set the Value of a DependencyProperty
            set { SetValue(SpreadMethodProperty, value); }
        }
        /// <summary>
        /// Gets or sets the interpolation mode.
        /// </summary>
        /// <value>The interpolation mode.</value>
        public ColorInterpolationMode InterpolationMode
        {
            //  Get the Value of a DependencyProperty
            get { return (ColorInterpolationMode)GetValue(InterpolationModeProperty); }
            //  Set the Value of a DependencyProperty
            set { SetValue(InterpolationModeProperty, value); }
        }
        public static DependencyProperty SelectedBrushTypeProperty =
            DependencyProperty.Register("SelectedBrushType", typeof(GradientBrushType), typeof(GradientControl), new PropertyMetadata(GradientBrushType.Linear));

        /// <summary>
        /// Gets or sets the type of the brush.
        /// </summary>
        /// <value>The type of the selected brush.</value>
        public GradientBrushType SelectedBrushType
        {
            //  Get the Value of a DependencyProperty
            get { return (GradientBrushType)GetValue(SelectedBrushTypeProperty); }
            //  Set the Value of a DependencyProperty
            set { SetValue(SelectedBrushTypeProperty, value); }
        }
        #endregion
        #region Events
        /// <summary>
        /// Occurs when [selected brush changed].
        /// </summary>
        public event RoutedPropertyChangedEventHandler<Brush> SelectedBrushChanged
        {
            //  Just add or remove the event handler to the event we registered earlier
            add { AddHandler(SelectedBrushChangedEvent, value); }
            remove { RemoveHandler(SelectedBrushChangedEvent, value); }
        }
        /// <summary>
        /// Occurs when [selected color changed].
        /// </summary>
        public event RoutedPropertyChangedEventHandler<Color> SelectedColorChanged
        {
            //  Just add or remove the event handler to the event we registered earlier
            add { AddHandler(SelectedColorChangedEvent, value); }
            remove { RemoveHandler(SelectedColorChangedEvent, value); }
        }
        #endregion
        #region Private Methods
        /// <summary>
        /// Called when [A changed].
        /// </summary>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnAChanged(byte newValue)
        {
            //  Set new Alpha Value to selected color actually
            m_color.A = newValue;
            // m_color must mirror A, R, G and B. Each channel callback changes only its own
            // channel and republishes the whole colour, so setting A to 128 on white publishes
            // #80FFFFFF.
            SetValue(SelectedColorProperty, m_color);
        }
        /// <summary>
        ///  Called when [A changed].
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void AChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            //  For element on which this method was invoked call OnAChanged
            GradientControl gc = (GradientControl)d;
            gc.OnAChanged((byte)e.NewValue);
        }
        /// <summary>
        /// Called when [R changed].
        /// </summary>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnRChanged(byte newValue)
        {
            //  Set new R Value to selected color actually
            m_color.R = newValue;
            SetValue(SelectedColorProperty, m_color);
        }
        /// <summary>
        ///  Called when [R changed].
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void RChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            //  For element on which this method was invoked call OnRChanged
            GradientControl gc = (GradientControl)d;
            gc.OnRChanged((byte)e.NewValue);
        }
        /// <summary>
        /// Called when [G changed].
        /// </summary>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnGChanged(byte newValue)
        {
            //  Set new G Component Value to selected color actually
            m_color.G = newValue;
            SetValue(SelectedColorProperty, m_color);
        }
        /// <summary>
        ///  Called when [G changed].
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void GChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            //  For element on which this method was invoked call OnGChanged
            GradientControl gc = (GradientControl)d;
            gc.OnGChanged((byte)e.NewValue);
        }
        /// <summary>
        /// Called when [B changed].
        /// </summary>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnBChanged(byte newValue)
        {
            //  Set new B Component Value to selected color actually
            m_color.B = newValue;
            SetValue(SelectedColorProperty, m_color);
        }
        /// <summary>
        ///  Called when [B changed].
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void BChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            //  For element on which this method was invoked call OnBChanged
            GradientControl gc = (GradientControl)d;
            gc.OnBChanged((byte)e.NewValue);
        }
        /// <summary>
        /// Called when [hexadecimal string changed].
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnHexadecimalStringChanged(string oldValue, string newValue)
        {
            //    try color convertion
            try
            {

                //  Get previous point if write from textbox
                if (shouldFindPoint)
                {
                    //   Convert Hexadecimal Value to Color Value
                    m_color = (Color)ColorConverter.ConvertFromString(newValue);
                }
                //  Set previous values from converted color
                this.SetValue(AProperty, m_color.A);
                // Whichever channel callback fires first publishes the whole m_color as
                // SelectedColor. The later ones set that same colour, which raises no further
                // change, so one hex change raises SelectedColorChanged at most once.
                this.SetValue(RProperty, m_color.R);
                this.SetValue(GProperty, m_color.G);
                this.SetValue(BProperty, m_color.B);

                //  Only update marker if new color has different value
                if (shouldFindPoint == true && isAlphaChange == false && templateApplied == true)
                    UpdateMarkerPosition(m_color);
            }
            catch (FormatException)
            {
                //  Restore old values
                this.SetValue(HexadecimalStringProperty, oldValue);
                // Writing the old string back re-enters this method with a value that converted
                // before. m_color keeps its previous colour, because the conversion threw before
                // the assignment.
                return;
            }
        }
        /// <summary>
        ///   Called when [hexadecimal string changed].
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void HexadecimalStringChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            //  For element on which this method was invoked call OnHexadecimalStringChanged
            GradientControl gc = (GradientControl)d;
            gc.OnHexadecimalStringChanged((string)e.OldValue, (string)e.NewValue);
        }
        /// <summary>
        /// Called when [selected color changed].
        /// </summary>
        /// <param name="oldColor">Color of the old.</param>
        /// <param name="newColor">Color of the new.</param>
        protected virtual void OnSelectedColorChanged(Color oldColor, Color newColor)
        {
            if (SelectedGradientStopProperty != null)
            {
                // Write the new colour into the selected stop, if any. The stop lives in the
                // shared collection, so every brush reading it changes too.
                GradientStop gs = (GradientStop)GetValue(SelectedGradientStopProperty);
                if (gs != null)
                {
                    // Look up the thumb before the stop's colour changes. The lookup matches a
                    // thumb's background against the stop's colour, and at this point both still
                    // hold the old colour. If gs.Color were assigned first, the thumb would no
                    // longer match and would keep its old background.
                    Thumb _td = GetGradientStopThumbFromGradientStop(gs);
                    if (_td != null)
                        _td.Background = new SolidColorBrush(newColor);
                    gs.Color = newColor;
                    m_Gradient_DetailsOffsetText.Text = "Offset : " + gs.Offset.ToString();
                    m_Gradient_DetailsColorText.Text = gs.Color.ToString();
                }
            }
            //  Create new Routed event arguments and pass in old and new values
            var args = new RoutedPropertyChangedEventArgs<Color>(oldColor, newColor);
            //  Set the actual event identifier to event we registered
            args.RoutedEvent = SelectedColorChangedEvent;
            //  Raize the event 
            RaiseEvent(args);
        }
        /// <summary>
        /// Called when [selected color changed].
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void SelectedColor_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            //  For element on which this method was invoked call OnSelectedColorChanged
            GradientControl gc = (GradientControl)d;
            gc.OnSelectedColorChanged((Color)e.OldValue, (Color)e.NewValue);
        }
        /// <summary>
        /// Called when [selected brush changed].
        /// </summary>
        /// <param name="oldBrush">Brush of the old.</param>
        /// <param name="newBrush">Brush of the new.</param>
        protected virtual void OnSelectedBrushChanged(Brush oldBrush, Brush newBrush)
        {
            var args = new RoutedPropertyChangedEventArgs<Brush>(oldBrush, newBrush);
            args.RoutedEvent = SelectedBrushChangedEvent;
            RaiseEvent(args);
        }
        private static void SelectedBrush_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GradientControl gc = (GradientControl)d;
            gc.OnSelectedBrushChanged((Brush)e.OldValue, (Brush)e.NewValue);
        }
        /// <summary>
        /// Updates the marker position.
        /// </summary>
        /// <param name="p">P.</param>
        private void UpdateMarkerPosition(Point p)
        {
            markerTransform.X = p.X;
            markerTransform.Y = p.Y;
            // The marker follows the raw pixel position, while the colour uses the position as a
            // fraction of the picker area. A click at (50, 25) on a 200 × 100 area gives (0.25,
            // 0.25), which is saturation 0.25 and value 0.75.
            p.X = p.X / m_ColorDetail.ActualWidth;
            p.Y = p.Y / m_ColorDetail.ActualHeight;
            // Each axis of the fraction is kept inside 0..1, so a position just outside the area
            // takes the colour at its nearest edge.
            if (p.X < 0)
                p.X = 0;
            else if (p.X > 1)
                p.X = 1;
            if (p.Y < 0)
                p.Y = 0;
            else if (p.Y > 1)
                p.Y = 1;
            // The fraction is kept so that resizing and hue changes can reuse it.
            m_ColorPosition = p;
            DetermineColor(p);
        }
        /// <summary>
        /// Updates the marker position from a color.
        /// </summary>
        /// <param name="theColor">The color.</param>
        private void UpdateMarkerPosition(Color theColor)
        {
            // Clear the stored position first. Setting the hue slider below raises
            // BaseColorChanged, which only recomputes the colour when a position is stored. With
            // it cleared, the slider move cannot overwrite the colour being shown. The position is
            // stored again only after the slider has moved.
            m_ColorPosition = null;
            HsvColor hsv = ColorHelper.ConvertRgbToHsv(theColor.R, theColor.G, theColor.B);
            m_ColorSlider.Value = 360 - hsv.H;
            // Saturation becomes the horizontal fraction and 1 − value the vertical one; both are
            // used as 0..1 fractions. On a 200 × 100 area, S 0.5 and V 0.8 place the marker at
            // (100, 20).
            Point newPos = new Point(hsv.S, 1 - hsv.V);
            m_ColorPosition = newPos;
            newPos.X = newPos.X * m_ColorDetail.ActualWidth;
            newPos.Y = newPos.Y * m_ColorDetail.ActualHeight;
            markerTransform.X = newPos.X;
            markerTransform.Y = newPos.Y;

            // Dark colours, with every channel below 100, get a white marker outline and all
            // others a black one. This keeps the marker visible against the colour under it.
            if (theColor.R < 100 && theColor.G < 100 && theColor.B < 100)
                m_ColorMarker.Stroke = Brushes.White;
            else
                m_ColorMarker.Stroke = Brushes.Black;
        }
        /// <summary>
        /// Determines the color.
        /// </summary>
        /// <param name="p">The p.</param>
        private void DetermineColor(Point p)
        {
            // Hue is taken as 360 minus the slider value, so a slider value of 90 gives hue 270.
            // Saturation and value are overwritten just below from the point.
            HsvColor ret = new HsvColor(360 - m_ColorSlider.Value, 1, 1);
            // p is a 0..1 fraction of the picker area. The left edge is saturation 0 and the top
            // edge is value 1, so p = (0.25, 0.1) gives S 0.25 and V 0.9.
            ret.S = p.X;
            ret.V = 1 - p.Y;
            m_color = ColorHelper.ConvertHsvToRgb(ret.H, ret.S, ret.V);
            // Same contrast rule as when the marker is placed from a colour.
            if (m_color.R < 100 && m_color.G < 100 && m_color.B < 100)
                m_ColorMarker.Stroke = Brushes.White;
            else
                m_ColorMarker.Stroke = Brushes.Black;
            // While this flag is false, the hex callback keeps the m_color computed here instead
            // of reparsing the string. It also skips moving the marker, so a pick is not turned
            // back into a marker position and moved again. The flag is restored at once so that
            // typed hex values are parsed again.
            shouldFindPoint = false;
            this.SetValue(HexadecimalStringProperty, m_color.ToString());
            shouldFindPoint = true;
        }
        /// <summary>
        /// Colors the detail size changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The args.</param>
        private void ColorDetailSizeChanged(object sender, SizeChangedEventArgs args)
        {
            if (args.PreviousSize != Size.Empty && args.PreviousSize.Width != 0 && args.PreviousSize.Height != 0)
            {
                // Scale the marker by the size ratio: growing the width from 200 to 300 moves a
                // marker at X 80 to X 120. A scaled position past the right or bottom edge is
                // pinned half a marker beyond that edge.
                double widthChange = args.NewSize.Width / args.PreviousSize.Width;
                double heightChange = args.NewSize.Height / args.PreviousSize.Height;

                if (markerTransform.X * widthChange > m_ColorDetail.ActualWidth)
                    markerTransform.X = m_ColorDetail.ActualWidth + m_ColorMarker.ActualWidth / 2;
                else
                    markerTransform.X = markerTransform.X * widthChange;
                if (markerTransform.Y * heightChange > m_ColorDetail.ActualHeight)
                    markerTransform.Y = m_ColorDetail.ActualHeight + m_ColorMarker.ActualHeight / 2;
                else
                    markerTransform.Y = markerTransform.Y * heightChange;
            }
            else if (m_ColorPosition != null)
            {
                // With no usable previous size, as on the first layout, the stored fraction is
                // scaled to the new size instead. Nothing moves if no colour position has been
                // stored yet.
                markerTransform.X = m_ColorPosition.Value.X * args.NewSize.Width;
                markerTransform.Y = m_ColorPosition.Value.Y * args.NewSize.Height;
            }
        }
        /// <summary>
        /// Baseses the color changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedPropertyChangedEventArgs&lt;System.Double&gt;"/> instance containing the event data.</param>
        private void BaseColorChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // A hue change recolours from the stored position. The result flows through the hex
            // string into SelectedColor and so into the selected stop. Without a stored position,
            // nothing happens.
            if (m_ColorPosition != null)
            {
                var p = m_ColorPosition.Value;
                DetermineColor(p);
            }
        }
        /// <summary>
        /// Called when [mouse left button down].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var p = e.GetPosition(m_ColorDetail);
            UpdateMarkerPosition(p);
        }

        /// <summary>
        /// Called when [mouse move].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseEventArgs"/> instance containing the event data.</param>
        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            // Only moves with the left button held drag the marker; plain hovering changes
            // nothing.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                var p = e.GetPosition(m_ColorDetail);
                UpdateMarkerPosition(p);
                Mouse.Synchronize();
            }
        }
        /// <summary>
        /// Handles the SizeChanged event of the m_GradientDetailsLinearGrid control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.SizeChangedEventArgs"/> instance containing the event data.</param>
        private void m_GradientDetailsLinearGrid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Thumb locations follow the stored fractions. On a 200 × 100 grid, EndPoint (1, 1)
            // places the bottom thumb at (195, 95), 5 pixels in from the corner.
            GradientTopThumbLocation = new Point(StartPoint.X * m_GradientDetailsLinearGrid.RenderSize.Width, StartPoint.Y * m_GradientDetailsLinearGrid.RenderSize.Height);
            GradientBottomThumbLocation = new Point(EndPoint.X * m_GradientDetailsLinearGrid.RenderSize.Width - 5, EndPoint.Y * m_GradientDetailsLinearGrid.RenderSize.Height - 5);
            UpdateGradientDetailsLinearThumbPosition();
        }
        /// <summary>
        /// Handles the PreviewMouseMove event of the m_GradientDetailsLinearGrid control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseEventArgs"/> instance containing the event data.</param>
        private void m_GradientDetailsLinearGrid_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            // Only moves whose source is a Path named as one of the linear thumb parts are
            // handled; all others pass untouched.
            if (e.LeftButton == MouseButtonState.Pressed && e.Source.GetType() == typeof(Path))
                if (((Path)e.Source).Name.Equals("PART_GradientDetailsLinearTopThumb"))
                {
                    GradientTopThumbLocation = e.GetPosition(m_GradientDetailsLinearGrid);
                    UpdateGradientDetailsLinearThumbPosition();
                    Mouse.Synchronize();
                }
                else if (((Path)e.Source).Name.Equals("PART_GradientDetailsLinearBottomThumb"))
                {
                    GradientBottomThumbLocation = e.GetPosition(m_GradientDetailsLinearGrid);
                    UpdateGradientDetailsLinearThumbPosition();
                    Mouse.Synchronize();
                }
        }
        /// <summary>
        /// Updates the gradient details linear thumb positions.
        /// </summary>
        private void UpdateGradientDetailsLinearThumbPosition()
        {
            Canvas.SetLeft(m_GradientDetailsLinearTopThumb, GradientTopThumbLocation.X);
            Canvas.SetTop(m_GradientDetailsLinearTopThumb, GradientTopThumbLocation.Y);
            Canvas.SetLeft(m_GradientDetailsLinearBottomThumb, GradientBottomThumbLocation.X);
            Canvas.SetTop(m_GradientDetailsLinearBottomThumb, GradientBottomThumbLocation.Y);
            // X1 and Y1 are the top thumb's centre, and X2 and Y2 the bottom thumb's, as after a
            // drag. For 10 × 10 thumbs at (0, 0) and (195, 95) that gives (5, 5) and (200, 100).
            // Both thumbs need an explicit Width and Height.
            this.SetValue(X1Property, GradientTopThumbLocation.X + m_GradientDetailsLinearTopThumb.Width / 2);
            this.SetValue(Y1Property, GradientTopThumbLocation.Y + m_GradientDetailsLinearTopThumb.Height / 2);
            this.SetValue(X2Property, GradientBottomThumbLocation.X + m_GradientDetailsLinearBottomThumb.Width / 2);
            this.SetValue(Y2Property, GradientBottomThumbLocation.Y + m_GradientDetailsLinearBottomThumb.Height / 2);

        }
        /// <summary>
        /// Updates the gradient details radial thumb location.
        /// </summary>
        private void UpdateGradientDetailsRadialThumbLocation()
        {
            // The ellipse is sized to the border and offset by 5 in both directions. The centre
            // thumb sits at its middle, the RadiusX thumb on its right edge and the RadiusY thumb
            // on its top edge.
            m_GradientDetailsRadialEllipse.Width = m_GradientDetailsRadialBorder.Width;
            m_GradientDetailsRadialEllipse.Height = m_GradientDetailsRadialBorder.Height;

            Canvas.SetLeft(m_GradientDetailsRadialEllipse, 5);
            Canvas.SetTop(m_GradientDetailsRadialEllipse, 5);

            Canvas.SetTop(m_GradientDetailsRadialCenterThumb, Canvas.GetTop(m_GradientDetailsRadialEllipse) + m_GradientDetailsRadialEllipse.Height / 2 - m_GradientDetailsRadialCenterThumb.Height / 2);
            Canvas.SetLeft(m_GradientDetailsRadialCenterThumb, Canvas.GetTop(m_GradientDetailsRadialEllipse) + m_GradientDetailsRadialEllipse.Width / 2 - m_GradientDetailsRadialCenterThumb.Width / 2);

            Canvas.SetLeft(m_GradientDetailsRadialBottomThumb, Canvas.GetLeft(m_GradientDetailsRadialEllipse) + m_GradientDetailsRadialEllipse.Width - m_GradientDetailsRadialBottomThumb.Width / 2);
            Canvas.SetTop(m_GradientDetailsRadialBottomThumb, Canvas.GetTop(m_GradientDetailsRadialEllipse) + m_GradientDetailsRadialEllipse.Height / 2 - m_GradientDetailsRadialBottomThumb.ActualHeight / 2);


            Canvas.SetLeft(m_GradientDetailsRadialTopThumb, Canvas.GetLeft(m_GradientDetailsRadialEllipse) + m_GradientDetailsRadialEllipse.Width / 2 - m_GradientDetailsRadialTopThumb.Width / 2);
            Canvas.SetTop(m_GradientDetailsRadialTopThumb, Canvas.GetTop(m_GradientDetailsRadialEllipse) - m_GradientDetailsRadialTopThumb.Height / 2);
            //Focus On The first Thumb
            m_GradientStopDeatils.Children.OfType<Thumb>().FirstOrDefault().Focus();
        }
        /// <summary>
        /// Handles the DragDelta event of the m_GradientDetailsLinearTopThumb control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.Primitives.DragDeltaEventArgs"/> instance containing the event data.</param>
        private void m_GradientDetailsLinearTopThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            //  Translate thum
            Canvas.SetLeft(m_GradientDetailsLinearTopThumb, Canvas.GetLeft(m_GradientDetailsLinearTopThumb) + e.HorizontalChange);
            Canvas.SetTop(m_GradientDetailsLinearTopThumb, Canvas.GetTop(m_GradientDetailsLinearTopThumb) + e.VerticalChange);
            //  Limit thumb position
            if (Canvas.GetLeft(m_GradientDetailsLinearTopThumb) < 0)
                Canvas.SetLeft(m_GradientDetailsLinearTopThumb, 0);
            if (Canvas.GetTop(m_GradientDetailsLinearTopThumb) < 0)
                Canvas.SetTop(m_GradientDetailsLinearTopThumb, 0);
            // The thumb's corner may go half a thumb past the right and bottom edges, so its
            // centre can reach the full grid size and normalise to 1.
            if (Canvas.GetLeft(m_GradientDetailsLinearTopThumb) > m_GradientDetailsLinearGrid.RenderSize.Width - m_GradientDetailsLinearTopThumb.Width / 2)
                Canvas.SetLeft(m_GradientDetailsLinearTopThumb, m_GradientDetailsLinearGrid.RenderSize.Width - m_GradientDetailsLinearTopThumb.Width / 2);
            if (Canvas.GetTop(m_GradientDetailsLinearTopThumb) > m_GradientDetailsLinearGrid.RenderSize.Height - m_GradientDetailsLinearTopThumb.Height / 2)
                Canvas.SetTop(m_GradientDetailsLinearTopThumb, m_GradientDetailsLinearGrid.RenderSize.Height - m_GradientDetailsLinearTopThumb.Height / 2);
            //  Get Translated Position
            Point gotPoint = new Point(Canvas.GetLeft(m_GradientDetailsLinearTopThumb) + m_GradientDetailsLinearTopThumb.Width / 2, Canvas.GetTop(m_GradientDetailsLinearTopThumb) + m_GradientDetailsLinearTopThumb.Height / 2);
            //  Set calculated positionss
            this.SetValue(X1Property, gotPoint.X);
            this.SetValue(Y1Property, gotPoint.Y);
            // Normalise the thumb centre to the grid size. Below the far edge, 0.03 is subtracted
            // before rounding to two places. On a 200-wide grid with a 10-wide thumb, left 95
            // gives centre 100 and X 0.47. The right-most clamp, left 195, gives centre 200 and
            // exactly 1.
            double theXCalc; if (gotPoint.X >= m_GradientDetailsLinearGrid.RenderSize.Width) theXCalc = Math.Round(gotPoint.X / m_GradientDetailsLinearGrid.RenderSize.Width, 2); else theXCalc = Math.Round(gotPoint.X / m_GradientDetailsLinearGrid.RenderSize.Width - 0.03, 2);
            double theYCalc; if (gotPoint.Y >= m_GradientDetailsLinearGrid.RenderSize.Height) theYCalc = Math.Round(gotPoint.Y / m_GradientDetailsLinearGrid.RenderSize.Height, 2); else theYCalc = Math.Round(gotPoint.Y / m_GradientDetailsLinearGrid.RenderSize.Height - 0.03, 2);
            this.SetValue(StartPointProperty, new Point(theXCalc, theYCalc));
            SelectedLinearBrush.StartPoint = StartPoint;
        }
        /// <summary>
        /// Handles the DragDelta event of the GradientDetailsLinearBottomThumb control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.Primitives.DragDeltaEventArgs"/> instance containing the event data.</param>
        private void m_GradientDetailsLinearBottomThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            //  Translate thum
            Canvas.SetLeft(m_GradientDetailsLinearBottomThumb, Canvas.GetLeft(m_GradientDetailsLinearBottomThumb) + e.HorizontalChange);
            Canvas.SetTop(m_GradientDetailsLinearBottomThumb, Canvas.GetTop(m_GradientDetailsLinearBottomThumb) + e.VerticalChange);
            //  Limit thumb position
            if (Canvas.GetLeft(m_GradientDetailsLinearBottomThumb) < 0)
                Canvas.SetLeft(m_GradientDetailsLinearBottomThumb, 0);
            if (Canvas.GetTop(m_GradientDetailsLinearBottomThumb) < 0)
                Canvas.SetTop(m_GradientDetailsLinearBottomThumb, 0);
            if (Canvas.GetLeft(m_GradientDetailsLinearBottomThumb) > m_GradientDetailsLinearGrid.RenderSize.Width - m_GradientDetailsLinearBottomThumb.Width / 2)
                Canvas.SetLeft(m_GradientDetailsLinearBottomThumb, m_GradientDetailsLinearGrid.RenderSize.Width - m_GradientDetailsLinearBottomThumb.Width / 2);
            if (Canvas.GetTop(m_GradientDetailsLinearBottomThumb) > m_GradientDetailsLinearGrid.RenderSize.Height - m_GradientDetailsLinearBottomThumb.Height / 2)
                Canvas.SetTop(m_GradientDetailsLinearBottomThumb, m_GradientDetailsLinearGrid.RenderSize.Height - m_GradientDetailsLinearBottomThumb.Height / 2);
            //  Get Translated Position
            Point gotPoint = new Point(Canvas.GetLeft(m_GradientDetailsLinearBottomThumb) + m_GradientDetailsLinearBottomThumb.Width / 2, Canvas.GetTop(m_GradientDetailsLinearBottomThumb) + m_GradientDetailsLinearBottomThumb.Height / 2);

            this.SetValue(X2Property, gotPoint.X);
            this.SetValue(Y2Property, gotPoint.Y);
            // Same normalisation as for the start point, applied to the bottom thumb's centre.
            double theXCalc; if (gotPoint.X >= m_GradientDetailsLinearGrid.RenderSize.Width) theXCalc = Math.Round(gotPoint.X / m_GradientDetailsLinearGrid.RenderSize.Width, 2); else theXCalc = Math.Round(gotPoint.X / m_GradientDetailsLinearGrid.RenderSize.Width - 0.03, 2);
            double theYCalc; if (gotPoint.Y >= m_GradientDetailsLinearGrid.RenderSize.Height) theYCalc = Math.Round(gotPoint.Y / m_GradientDetailsLinearGrid.RenderSize.Height, 2); else theYCalc = Math.Round(gotPoint.Y / m_GradientDetailsLinearGrid.RenderSize.Height - 0.03, 2);
            this.SetValue(EndPointProperty, new Point(theXCalc, theYCalc));
            SelectedLinearBrush.EndPoint = EndPoint;
        }

        /// <summary>
        /// Updates the gradient stop details.
        /// </summary>
        private void UpdateLinearBrushGradientStopThumb()
        {
            List<UIElement> oldThumbs = m_GradientStopDeatils.Children.OfType<UIElement>().ToList();
            // Only children of exactly type Thumb are removed; other canvas content stays. Removal
            // walks a copied list, not Children, which is being changed.
            oldThumbs.RemoveAll(child => child.GetType() != typeof(Thumb));
            foreach (UIElement oldThumb in oldThumbs)
                m_GradientStopDeatils.Children.Remove(oldThumb);
            // Thumbs are rebuilt from scratch in collection order and numbered from 1. The first
            // thumb therefore belongs to the first stop in the collection, which need not have the
            // lowest offset.
            int i = 1;
            foreach (GradientStop gs in m_GradientBrushStopCollection)
            {
                Thumb _Td = new Thumb();
                _Td.Name = "GradientDetailsStopThumb" + i;
                // The offset mapping reads this Height, so thumb size and position rules depend on
                // it.
                _Td.Width = 12;
                _Td.Height = 9;
                _Td.Background = new SolidColorBrush(gs.Color);
                // FindResource throws if no "GradientStopThumbStyle" is reachable from this
                // control.
                _Td.Style = FindResource("GradientStopThumbStyle") as Style;
                // Focusable, so the first thumb can take focus after a rebuild.
                _Td.Focusable = true;
                // Builds the thumb's visuals from the style before it is added to the canvas.
                _Td.ApplyTemplate();
                _Td.DragDelta += GradientStopThumb_DragDelta;
                m_GradientStopDeatils.Children.Add(_Td);
                // Thumbs straddle the slider's right edge, so the slider needs Canvas.Left and
                // Width set: with Left 10 and Width 20, a 12-wide thumb sits at 24. Vertically,
                // offset 0 sits at the top and offset 1 flush with the bottom. Anything between is
                // centred on offset × slider Height, so with Height 200, offset 0.5 gives top
                // 95.5.
                Canvas.SetLeft(_Td, Canvas.GetLeft(m_GradientStopSlider) + m_GradientStopSlider.Width - _Td.Width / 2);
                //  Actual position when stops less than one
                if (gs.Offset == 0)
                    Canvas.SetTop(_Td, gs.Offset * m_GradientStopSlider.Height);
                else if(gs.Offset==1)
                    Canvas.SetTop(_Td, gs.Offset * m_GradientStopSlider.Height - _Td.Height);
                else
                    Canvas.SetTop(_Td, gs.Offset * m_GradientStopSlider.Height - _Td.Height / 2);
                i++;
            }
            // With the last stop removed there is no thumb to focus or to fill the details from.
            if (m_GradientBrushStopCollection.Count == 0)
            {
                m_Gradient_DetailsOffsetText.Text = "";
                m_Gradient_DetailsColorText.Text = "";
                return;
            }
            //Focus On The first Thumb
            m_GradientStopDeatils.Children.OfType<Thumb>().FirstOrDefault().Focus();
            // Fill the details text from the first thumb.
            Thumb _td = m_GradientStopDeatils.Children.OfType<Thumb>().FirstOrDefault();
            double offset;
            // This reverses the placement rule. A thumb at the top maps to 0 and one flush with
            // the bottom maps to 1. Otherwise its centre is divided by the canvas height and
            // rounded to two places: with a 200-high canvas and a 9-high thumb at top 45.5, (45.5
            // + 4.5) / 200 = 0.25. It divides by this canvas's Height, while placement multiplies
            // by the slider's Height, so both need the same explicit height for a stop to map back
            // to its own offset.
            if (Canvas.GetTop(_td) == 0)
                offset = 0d;
            else if (Canvas.GetTop(_td) + _td.Height == m_GradientStopDeatils.Height)
                offset = 1d;
            else
                offset = Math.Round((Canvas.GetTop(_td) + _td.Height / 2) / m_GradientStopDeatils.Height, 2);
            // The stop is found by the offset read back from the first thumb's position.
            GradientStop firstStop = GetGradientStopFromOffset(offset);
            m_Gradient_DetailsOffsetText.Text = "Offset : " + firstStop.Offset.ToString();
            m_Gradient_DetailsColorText.Text = firstStop.Color.ToString();
        }
        /// <summary>
        /// Gradients the stop thumb_ drag delta.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.Primitives.DragDeltaEventArgs"/> instance containing the event data.</param>
        private void GradientStopThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            // sender is the dragged thumb; each stop thumb gets this handler when it is built.
            Thumb _thumb = sender as Thumb;
            double offset;
            if (Canvas.GetTop(_thumb) == 0)
                offset = 0d;
            else if (Canvas.GetTop(_thumb) + _thumb.Height == m_GradientStopDeatils.Height)
                offset = 1d;
            else
                offset = Math.Round((Canvas.GetTop(_thumb) + _thumb.Height / 2) / m_GradientStopDeatils.Height, 2);
            // Find the stop from the thumb's position before moving it; once moved, the thumb no
            // longer maps to that stop's offset.
            GradientStop gs = GetGradientStopFromOffset(offset);
            // Only vertical movement counts; the horizontal part of the drag is ignored.
            Canvas.SetTop(_thumb, Canvas.GetTop(_thumb) + e.VerticalChange);
            // Clamp so the thumb stays inside the canvas. A thumb pushed to either end lands
            // exactly on the positions that map to 0 and 1.
            if (Canvas.GetTop(_thumb) <= 0)
                Canvas.SetTop(_thumb, 0);
            else if (Canvas.GetTop(_thumb) + _thumb.Height >= m_GradientStopDeatils.Height)
                Canvas.SetTop(_thumb, m_GradientStopDeatils.Height - _thumb.Height);
            if (Canvas.GetTop(_thumb) == 0)
                offset = 0d;
            else if (Canvas.GetTop(_thumb) + _thumb.Height == m_GradientStopDeatils.Height)
                offset = 1d;
            else
                offset = Math.Round((Canvas.GetTop(_thumb) + _thumb.Height / 2) / m_GradientStopDeatils.Height, 2);
            // Writing the offset into the stop changes every brush that reads the shared
            // collection. Dragging onto another stop's offset leaves two stops with equal offsets,
            // and later lookups take the first in collection order.
            gs.Offset = offset;
            m_Gradient_DetailsOffsetText.Text = "Offset : " + gs.Offset.ToString();
            m_Gradient_DetailsColorText.Text = gs.Color.ToString();
        }
        /// <summary>
        /// Handles the PreviewMouseLeftButtonDown event of the m_GradientStopDeatils control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void m_GradientStopDeatils_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // An exact type check, so a class derived from Thumb is not selected here.
            if (e.Source.GetType() == typeof(Thumb))
            {
                Thumb _Td = e.Source as Thumb;
                _Td.Focus();
                double offset;
                if (Canvas.GetTop(_Td) == 0)
                    offset = 0d;
                else if (Canvas.GetTop(_Td) + _Td.Height == m_GradientStopDeatils.Height)
                    offset = 1d;
                else
                    offset = Math.Round((Canvas.GetTop(_Td) + _Td.Height / 2) / m_GradientStopDeatils.Height, 2);
                GradientStop gs = GetGradientStopFromOffset(offset);
                // Select the stop before setting the colour. The SelectedColor callback writes the
                // new colour into whichever stop is selected at that moment, so in the other order
                // the previously selected stop would take this thumb's colour.
                this.SetValue(SelectedGradientStopProperty, gs);
                // The thumb's background mirrors its stop's colour, so this makes that colour the
                // selected one.
                this.SetValue(SelectedColorProperty, ((SolidColorBrush)_Td.Background).Color);
                // Take the same colour into m_color, the channels and the hex string, as a pick
                // does, so a later alpha, channel or hex edit starts from this stop's colour.
                m_color = ((SolidColorBrush)_Td.Background).Color;
                shouldFindPoint = false;
                this.SetValue(HexadecimalStringProperty, m_color.ToString());
                shouldFindPoint = true;
                // Move the picker marker and hue slider to this stop's colour.
                UpdateMarkerPosition(((SolidColorBrush)_Td.Background).Color);
                gs = (GradientStop)GetValue(SelectedGradientStopProperty);
                m_Gradient_DetailsOffsetText.Text = "Offset : " + gs.Offset.ToString();
                m_Gradient_DetailsColorText.Text = gs.Color.ToString();
            }
        }
        /// <summary>
        /// Gets the gradient stop from offset.
        /// </summary>
        /// <param name="offset">The offset.</param>
        /// <returns>GradientStop.</returns>
        private GradientStop GetGradientStopFromOffset(double offset)
        {
            foreach (GradientStop gs in m_GradientBrushStopCollection)
            {
                // Matching is by exact equality, and the first stop in collection order wins.
                // Returns null when no stop has this offset. Offsets read back from thumbs are
                // rounded to two places, as are the offsets of added stops.
                if (gs.Offset.Equals(offset))
                    return gs;
            }
            return null;
        }
        /// <summary>
        /// Gets the gradient stop thumb from gradient stop.
        /// </summary>
        /// <param name="stop">The stop.</param>
        /// <returns>Thumb.</returns>
        private Thumb GetGradientStopThumbFromGradientStop(GradientStop stop)
        {
            Thumb tb = null;
            foreach (object o in m_GradientStopDeatils.Children)
            {
                if (o.GetType() == typeof(Thumb))
                {
                    double offset;
                    if (Canvas.GetTop((Thumb)o) == 0)
                        offset = 0d;
                    else if (Canvas.GetTop((Thumb)o) + ((Thumb)o).Height == m_GradientStopDeatils.Height)
                        offset = 1d;
                    else
                        offset = Math.Round((Canvas.GetTop((Thumb)o) + ((Thumb)o).Height / 2) / m_GradientStopDeatils.Height, 2);
                    // A thumb matches only when both its position-derived offset and its
                    // background colour equal the stop's. The loop runs to the end, so when
                    // several thumbs match, the last one in Children order is returned. Returns
                    // null when none matches.
                    if (offset.Equals(stop.Offset) && ((SolidColorBrush)((Thumb)o).Background).Color.Equals(stop.Color))
                        tb = (Thumb)o;
                }
            }
            return tb;
        }
        /// <summary>
        /// Removes the gradient details thumb from childrent.
        /// </summary>
        private void RemoveGradientDetailsThumbFromChildrent()
        {
            // OfType also takes classes derived from Thumb, unlike the exact check in
            // UpdateLinearBrushGradientStopThumb. Copying to a list lets Children change during
            // removal.
            List<Thumb> thumbs = m_GradientStopDeatils.Children.OfType<Thumb>().ToList();
            foreach (Thumb _th in thumbs)
            {
                m_GradientStopDeatils.Children.Remove(_th);
            }
        }
        #endregion
        #region Events Methods
        /// <summary>
        /// Handles the SelectionChanged event of the m_GradientTypeCombo control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.SelectionChangedEventArgs"/> instance containing the event data.</param>
        private void m_GradientTypeCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Index 0 is Linear and 1 is Radial, the order of GradientBrushType; any other index
            // changes nothing.
            if (m_GradientTypeCombo.SelectedIndex == 0)
            {
                RemoveGradientDetailsThumbFromChildrent();
                // Switching to linear discards the current stops and starts again from white at 0
                // and black at 1.
                m_GradientBrushStopCollection = new GradientStopCollection();
                m_LinearBrush.SpreadMethod = SpreadMethod;
                m_LinearBrush.GradientStops = m_GradientBrushStopCollection;
                m_GradientBrushStopCollection.Add(new GradientStop() { Color = (Color)ColorConverter.ConvertFromString("#FFFFFFFF"), Offset = 0 });
                m_GradientBrushStopCollection.Add(new GradientStop() { Color = (Color)ColorConverter.ConvertFromString("#FF000000"), Offset = 1 });
                this.SetValue(StartPointProperty, new Point(0d, 0d));
                this.SetValue(EndPointProperty, new Point(1d, 1d));
                // The same linear brush instance is set again, so bindings keep it and only its
                // properties change.
                this.SetValue(SelectedLinearBrushProperty, m_LinearBrush);
                this.SetValue(SelectedRadialBrushProperty, m_RadialBrush);

                SelectedLinearBrush.StartPoint = StartPoint;
                SelectedLinearBrush.EndPoint = EndPoint;

                // The slider preview is a separate brush over the same stop collection, so stop
                // edits show in both.
                LinearGradientBrush lgb = new LinearGradientBrush();
                lgb.StartPoint = StartPoint;
                lgb.EndPoint = EndPoint;
                lgb.GradientStops = m_GradientBrushStopCollection;
                m_GradientStopSlider.Background = lgb;
                UpdateGradientDetailsLinearThumbPosition();
                UpdateLinearBrushGradientStopThumb();
                // Select the lowest-offset stop; with the two default stops this is the white one.
                this.SetValue(SelectedGradientStopProperty, m_GradientBrushStopCollection.OrderBy(b => b.Offset).First());
                // The type is set last, after the brushes and stop thumbs are in their final
                // state.
                this.SetValue(SelectedBrushTypeProperty, GradientBrushType.Linear);
            }
            else if (m_GradientTypeCombo.SelectedIndex == 1)
            {
                // The new collection is attached to the linear brush too, so the linear brush and
                // the new radial brush read the same stops.
                m_GradientBrushStopCollection = new GradientStopCollection();
                m_LinearBrush.GradientStops = m_GradientBrushStopCollection;
                m_GradientBrushStopCollection.Add(new GradientStop() { Color = (Color)ColorConverter.ConvertFromString("#FFFFFFFF"), Offset = 0 });
                m_GradientBrushStopCollection.Add(new GradientStop() { Color = (Color)ColorConverter.ConvertFromString("#FF000000"), Offset = 1 });

                this.SetValue(CenterProperty, new Point(0.5d, 0.5d));
                this.SetValue(GradientOriginProperty, new Point(0.5d, 0.5d));
                // Radii of 0.5 match the ellipse that UpdateGradientDetailsRadialThumbLocation
                // sizes to fill the border.
                this.SetValue(RadiusXProperty, 0.5d);
                this.SetValue(RadiusYProperty, 0.5d);


                RadialGradientBrush radialBrush = new RadialGradientBrush();
                radialBrush.Center = Center;
                radialBrush.GradientOrigin = GradientOrigin;
                radialBrush.RadiusX = RadiusX;
                radialBrush.RadiusY = RadiusY;
                radialBrush.SpreadMethod = SpreadMethod;
                radialBrush.ColorInterpolationMode = InterpolationMode;
                radialBrush.GradientStops = m_GradientBrushStopCollection;
                // Each switch to radial publishes a new brush instance. Later radial edits reach
                // it through SelectedRadialBrush, while holders of an earlier instance see no
                // further change.
                this.SetValue(SelectedRadialBrushProperty, radialBrush);
                ((LinearGradientBrush)m_GradientStopSlider.Background).GradientStops = m_GradientBrushStopCollection;
                UpdateLinearBrushGradientStopThumb();
                this.SetValue(SelectedGradientStopProperty, m_GradientBrushStopCollection.OrderBy(b => b.Offset).First());

                // Lays out the radial editor and focuses the first stop thumb, so at least one
                // stop thumb must exist.
                UpdateGradientDetailsRadialThumbLocation();
                this.SetValue(SelectedBrushTypeProperty, GradientBrushType.Radial);
            }
        }
        /// <summary>
        /// Handles the SelectionChanged event of the m_InterpModeCombo control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.SelectionChangedEventArgs"/> instance containing the event data.</param>
        private void m_InterpModeCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clearing the selected stop means colour picks no longer recolour a stop until one is
            // clicked again.
            this.SetValue(SelectedGradientStopProperty, null);
            m_Gradient_DetailsOffsetText.Text = "";
            m_Gradient_DetailsColorText.Text = "";
            // Index 0 selects sRGB; every other index selects scRGB.
            if (m_InterpModeCombo.SelectedIndex == 0)
                this.SetValue(InterpolationModeProperty, ColorInterpolationMode.SRgbLinearInterpolation);
            else
                this.SetValue(InterpolationModeProperty, ColorInterpolationMode.ScRgbLinearInterpolation);
            SelectedLinearBrush.ColorInterpolationMode = InterpolationMode;
            // Both brushes get the mode, whichever type is shown.
            SelectedRadialBrush.ColorInterpolationMode = InterpolationMode;
        }
        /// <summary>
        /// Handles the SelectionChanged event of the m_SpreadMethodCombo control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.SelectionChangedEventArgs"/> instance containing the event data.</param>
        private void m_SpreadMethodCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.SetValue(SelectedGradientStopProperty, null);
            m_Gradient_DetailsOffsetText.Text = "";
            m_Gradient_DetailsColorText.Text = "";
            // An index outside 0..2 keeps the current spread method, which is still reapplied to
            // both brushes.
            if (m_SpreadMethodCombo.SelectedIndex == 0)
                this.SetValue(SpreadMethodProperty, GradientSpreadMethod.Pad);
            else if (m_SpreadMethodCombo.SelectedIndex == 1)
                this.SetValue(SpreadMethodProperty, GradientSpreadMethod.Reflect);
            else if (m_SpreadMethodCombo.SelectedIndex == 2)
                this.SetValue(SpreadMethodProperty, GradientSpreadMethod.Repeat);
            SelectedLinearBrush.SpreadMethod = SpreadMethod;
            SelectedRadialBrush.SpreadMethod = SpreadMethod;
        }
        /// <summary>
        /// Handles the Click event of the m_AddGradientstopButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void m_AddGradientstopButton_Click(object sender, RoutedEventArgs e)
        {
            string text = m_GradientDetailsStopAddBox.Text;
            // Checks run in order: empty, not numeric, below 0, above 1, then an existing stop
            // at this offset rounded to two places. Each failure shows a message and returns
            // focus to the box.
            if (String.IsNullOrEmpty(text))
            {
                MessageBox.Show("Value must not empty !!! ", "EvsaNo", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                m_GradientDetailsStopAddBox.Focus();
            }
            else if (!Microsoft.VisualBasic.Information.IsNumeric(text))
            {
                MessageBox.Show("Value must be numeric type !!! ", "EvsaNo", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                m_GradientDetailsStopAddBox.Focus();
            }
            else if (Convert.ToDouble(text) < 0)
            {
                MessageBox.Show("Value must be zero or greater than zero !!! ", "EvsaNo", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                m_GradientDetailsStopAddBox.Focus();
            }
            else if (Convert.ToDouble(text) > 1)
            {
                MessageBox.Show("Value must be 1 or less than 1 !!! ", "EvsaNo", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                m_GradientDetailsStopAddBox.Focus();
            }
            else
            {
                double offset = Math.Round(Convert.ToDouble(text), 2);
                GradientStop gs = GetGradientStopFromOffset(offset);
                if (gs != null)
                {
                    MessageBox.Show("A gradient stop already exists in same offset !!! \r\nPlease Enter a different value for stop. ", "EvsaNo", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    m_GradientDetailsStopAddBox.Focus();
                }
                else
                {
                    // The new stop takes the current SelectedColor and is appended, not sorted by
                    // offset, before the thumbs are rebuilt.
                    gs = new GradientStop() { Offset = offset, Color = SelectedColor };
                    m_GradientBrushStopCollection.Add(gs);
                    UpdateLinearBrushGradientStopThumb();
                }
            }

        }
        /// <summary>
        /// Handles the TextChanged event of the m_GradientDetailsStopAddBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.TextChangedEventArgs"/> instance containing the event data.</param>
        private void m_GradientDetailsStopAddBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Any edit that leaves non-numeric text empties the whole box. Setting the empty text
            // again is no change, so this does not loop.
            if (!Microsoft.VisualBasic.Information.IsNumeric(m_GradientDetailsStopAddBox.Text))
                m_GradientDetailsStopAddBox.Text = "";
        }
        /// <summary>
        /// Shared by both stop boxes. While either has focus no stop is selected, so colour changes
        /// do not land on a stop.
        /// </summary>
        private void m_GradientDetailsStopAddBox_GotFocus(object sender, RoutedEventArgs e)
        {
            this.SetValue(SelectedGradientStopProperty, null);
        }
        /// <summary>
        /// Handles the TextChanged event of the m_GradientDetailsStopRemoveBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.TextChangedEventArgs"/> instance containing the event data.</param>
        private void m_GradientDetailsStopRemoveBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!Microsoft.VisualBasic.Information.IsNumeric(m_GradientDetailsStopRemoveBox.Text))
                m_GradientDetailsStopRemoveBox.Text = "";
        }
        /// <summary>
        /// Handles the PreviewMouseLeftButtonDown event of the m_GradientDetailsRadialGrid control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void m_GradientDetailsRadialGrid_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Clicks on a thumb are left to that thumb's drag handling. Any other click inside the
            // grid moves the gradient origin.
            if (e.Source.GetType() != typeof(Thumb))
            {
                Point p = e.GetPosition(m_GradientDetailsRadialGrid);
                // The origin is the click position as a fraction of the grid's Width and Height,
                // rounded to two places. A click at (75, 30) in a 150 × 150 grid gives (0.5, 0.2).
                // The grid needs an explicit Width and Height for this.
                this.SetValue(GradientOriginProperty, new Point(Math.Round(p.X / m_GradientDetailsRadialGrid.Width, 2), Math.Round(p.Y / m_GradientDetailsRadialGrid.Height, 2)));
                SelectedRadialBrush.GradientOrigin = GradientOrigin;
            }
        }
        /// <summary>
        /// Radials the center thumb_ drag delta.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.Primitives.DragDeltaEventArgs"/> instance containing the event data.</param>
        private void m_GradientDetailsRadialCenterThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            //  Translate thum
            Canvas.SetLeft(m_GradientDetailsRadialCenterThumb, Canvas.GetLeft(m_GradientDetailsRadialCenterThumb) + e.HorizontalChange);
            Canvas.SetTop(m_GradientDetailsRadialCenterThumb, Canvas.GetTop(m_GradientDetailsRadialCenterThumb) + e.VerticalChange);
            //  Limit thumb position
            if (Canvas.GetLeft(m_GradientDetailsRadialCenterThumb) - m_GradientDetailsRadialCenterThumb.Width / 2 < 0)
                Canvas.SetLeft(m_GradientDetailsRadialCenterThumb, m_GradientDetailsRadialCenterThumb.Width / 2);
            if (Canvas.GetTop(m_GradientDetailsRadialCenterThumb) - m_GradientDetailsRadialCenterThumb.Height / 2 < 0)
                Canvas.SetTop(m_GradientDetailsRadialCenterThumb, m_GradientDetailsRadialCenterThumb.Height / 2);
            // Left and top stop half a thumb in from the grid's origin. Right and bottom stop a
            // full thumb short of the grid's Width and Height.
            if (Canvas.GetLeft(m_GradientDetailsRadialCenterThumb) + m_GradientDetailsRadialCenterThumb.Width > m_GradientDetailsRadialGrid.Width)
                Canvas.SetLeft(m_GradientDetailsRadialCenterThumb, m_GradientDetailsRadialGrid.Width - m_GradientDetailsRadialCenterThumb.Width);
            if (Canvas.GetTop(m_GradientDetailsRadialCenterThumb) + m_GradientDetailsRadialCenterThumb.Height > m_GradientDetailsRadialGrid.Height)
                Canvas.SetTop(m_GradientDetailsRadialCenterThumb, m_GradientDetailsRadialGrid.Height - m_GradientDetailsRadialCenterThumb.Height);
            //  Move ellipse accordingly
            Canvas.SetLeft(m_GradientDetailsRadialEllipse, Canvas.GetLeft(m_GradientDetailsRadialCenterThumb) + m_GradientDetailsRadialCenterThumb.Width / 2 - m_GradientDetailsRadialEllipse.Width / 2);
            Canvas.SetTop(m_GradientDetailsRadialEllipse, Canvas.GetTop(m_GradientDetailsRadialCenterThumb) + m_GradientDetailsRadialCenterThumb.Height / 2 - m_GradientDetailsRadialEllipse.Height / 2);
            //  Move RadiusX Thumb accordingly
            Canvas.SetLeft(m_GradientDetailsRadialBottomThumb, Canvas.GetLeft(m_GradientDetailsRadialEllipse) + m_GradientDetailsRadialEllipse.Width - m_GradientDetailsRadialBottomThumb.Width / 2);
            Canvas.SetTop(m_GradientDetailsRadialBottomThumb, Canvas.GetTop(m_GradientDetailsRadialEllipse) + m_GradientDetailsRadialEllipse.Height / 2 - m_GradientDetailsRadialBottomThumb.Height / 2);
            //  Move RadiusY Thumb accordingly
            Canvas.SetLeft(m_GradientDetailsRadialTopThumb, Canvas.GetLeft(m_GradientDetailsRadialEllipse) + m_GradientDetailsRadialEllipse.Width / 2 - m_GradientDetailsRadialTopThumb.Width / 2);
            Canvas.SetTop(m_GradientDetailsRadialTopThumb, Canvas.GetTop(m_GradientDetailsRadialEllipse) - m_GradientDetailsRadialTopThumb.Height / 2);
            //  hide thumb if out of visual bounds
            if (Canvas.GetTop(m_GradientDetailsRadialTopThumb) < 0)
                m_GradientDetailsRadialTopThumb.Visibility = Visibility.Hidden;
            else if (Canvas.GetTop(m_GradientDetailsRadialTopThumb) > m_GradientDetailsRadialGrid.Height)
                m_GradientDetailsRadialTopThumb.Visibility = Visibility.Hidden;
            else if (Canvas.GetLeft(m_GradientDetailsRadialTopThumb) < 0)
                m_GradientDetailsRadialTopThumb.Visibility = Visibility.Hidden;
            else if (Canvas.GetLeft(m_GradientDetailsRadialTopThumb) > m_GradientDetailsRadialGrid.Width)
                m_GradientDetailsRadialTopThumb.Visibility = Visibility.Hidden;
            else
                m_GradientDetailsRadialTopThumb.Visibility = Visibility.Visible;

            // Radius thumbs can leave the grid when the ellipse is moved near an edge. They are
            // hidden rather than clamped, so the ellipse keeps its size.
            if (Canvas.GetTop(m_GradientDetailsRadialBottomThumb) < 0)
                m_GradientDetailsRadialBottomThumb.Visibility = Visibility.Hidden;
            else if (Canvas.GetTop(m_GradientDetailsRadialBottomThumb) > m_GradientDetailsRadialGrid.Height)
                m_GradientDetailsRadialBottomThumb.Visibility = Visibility.Hidden;
            else if (Canvas.GetLeft(m_GradientDetailsRadialBottomThumb) < 0)
                m_GradientDetailsRadialBottomThumb.Visibility = Visibility.Hidden;
            else if (Canvas.GetLeft(m_GradientDetailsRadialBottomThumb) > m_GradientDetailsRadialGrid.Width)
                m_GradientDetailsRadialBottomThumb.Visibility = Visibility.Hidden;
            else
                m_GradientDetailsRadialBottomThumb.Visibility = Visibility.Visible;

            // Center is measured in grid sizes, like the origin, whatever the ellipse's size. With
            // a 150-wide grid, a 10-wide thumb at left 70 gives (70 + 5) / 150 = 0.5.
            double theXCalc = (Canvas.GetLeft(m_GradientDetailsRadialCenterThumb) + m_GradientDetailsRadialCenterThumb.Width / 2) / m_GradientDetailsRadialGrid.Width;
            double theYCalc = (Canvas.GetTop(m_GradientDetailsRadialCenterThumb) + m_GradientDetailsRadialCenterThumb.Height / 2) / m_GradientDetailsRadialGrid.Height;
            // Rounded to two places before it reaches the brush.
            this.SetValue(CenterProperty, new Point(Math.Round(theXCalc, 2), Math.Round(theYCalc, 2)));

            SelectedRadialBrush.Center = Center;
        }
        /// <summary>
        ///  Radials the top thumb_ drag delta.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.Primitives.DragDeltaEventArgs"/> instance containing the event data.</param>
        private void m_GradientDetailsRadialTopThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            //  Alter RadiusY
            if (m_GradientDetailsRadialEllipse.ActualHeight - e.VerticalChange < m_GradientDetailsRadialBorder.ActualHeight && m_GradientDetailsRadialEllipse.ActualHeight - e.VerticalChange > m_GradientDetailsRadialCenterThumb.ActualHeight / 2)
                m_GradientDetailsRadialEllipse.Height = m_GradientDetailsRadialEllipse.ActualHeight - e.VerticalChange;
            // Recentre the ellipse vertically on the centre thumb and keep the RadiusY thumb on
            // its top edge. The resize above only takes effect while the new height stays below
            // the border height and above half the centre thumb's height. Dragging up grows the
            // ellipse.
            Canvas.SetTop(m_GradientDetailsRadialEllipse, Canvas.GetTop(m_GradientDetailsRadialCenterThumb) + m_GradientDetailsRadialCenterThumb.ActualHeight / 2 - m_GradientDetailsRadialEllipse.ActualHeight / 2);
            Canvas.SetLeft(m_GradientDetailsRadialTopThumb, Canvas.GetLeft(m_GradientDetailsRadialEllipse) + m_GradientDetailsRadialEllipse.Width / 2 - m_GradientDetailsRadialTopThumb.Width / 2);
            Canvas.SetTop(m_GradientDetailsRadialTopThumb, Canvas.GetTop(m_GradientDetailsRadialEllipse) - m_GradientDetailsRadialTopThumb.Height / 2);
            m_GradientDetailsRadialEllipse.InvalidateVisual();
            //  Show the change to our brush
            this.SetValue(RadiusYProperty, Math.Round((m_GradientDetailsRadialEllipse.ActualHeight / 2) / m_GradientDetailsRadialBorder.ActualHeight, 2));
            // RadiusY is half the ellipse height as a fraction of the border height. A 90-high
            // ellipse in a 150-high border gives 0.3, and an ellipse filling the border gives 0.5.
            SelectedRadialBrush.RadiusY = Math.Round((m_GradientDetailsRadialEllipse.ActualHeight / 2) / m_GradientDetailsRadialBorder.ActualHeight, 2);
            //  Show thw change to background
            RadialGradientBrush _RadialBrush = (RadialGradientBrush)m_GradientDetailsRadialBorder.Background;
            // The border's background must be a RadialGradientBrush that can be modified. The cast
            // throws for any other brush, and a frozen brush rejects the change.
            _RadialBrush.RadiusY = Math.Round((m_GradientDetailsRadialEllipse.ActualHeight / 2) / m_GradientDetailsRadialBorder.ActualHeight, 2);
        }
        /// <summary>
        ///  Radials the bottom thumb_ drag delta.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.Primitives.DragDeltaEventArgs"/> instance containing the event data.</param>
        private void m_GradientDetailsRadialBottomThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            //  Alter RadiusX
            if (m_GradientDetailsRadialEllipse.ActualWidth + e.HorizontalChange < m_GradientDetailsRadialBorder.ActualWidth && m_GradientDetailsRadialEllipse.ActualWidth + e.HorizontalChange > m_GradientDetailsRadialCenterThumb.ActualWidth / 2)
                m_GradientDetailsRadialEllipse.Width = m_GradientDetailsRadialEllipse.ActualWidth + e.HorizontalChange;
            // The same applies to the width: dragging right grows it, within the border width and
            // above half the centre thumb's width. The ellipse is recentred horizontally, and the
            // RadiusX thumb stays on its right edge.
            Canvas.SetLeft(m_GradientDetailsRadialEllipse, Canvas.GetLeft(m_GradientDetailsRadialCenterThumb) + m_GradientDetailsRadialCenterThumb.ActualWidth / 2 - m_GradientDetailsRadialEllipse.ActualWidth / 2);
            Canvas.SetLeft(m_GradientDetailsRadialBottomThumb, Canvas.GetLeft(m_GradientDetailsRadialEllipse) + m_GradientDetailsRadialEllipse.Width - m_GradientDetailsRadialBottomThumb.Width / 2);
            Canvas.SetTop(m_GradientDetailsRadialBottomThumb, Canvas.GetTop(m_GradientDetailsRadialEllipse) + m_GradientDetailsRadialEllipse.ActualHeight / 2 - m_GradientDetailsRadialBottomThumb.ActualHeight / 2);
            m_GradientDetailsRadialEllipse.InvalidateVisual();
            //  Show the change to our brush
            this.SetValue(RadiusXProperty, Math.Round((m_GradientDetailsRadialEllipse.ActualWidth / 2) / m_GradientDetailsRadialBorder.ActualWidth, 2));
            // RadiusX likewise is half the ellipse width over the border width: a 90-wide ellipse
            // in a 150-wide border gives 0.3.
            SelectedRadialBrush.RadiusX = Math.Round((m_GradientDetailsRadialEllipse.ActualWidth / 2) / m_GradientDetailsRadialBorder.ActualWidth, 2);
            //  Show thw change to background
            RadialGradientBrush _RadialBrush = (RadialGradientBrush)m_GradientDetailsRadialBorder.Background;
            // Same brush requirement as for RadiusY.
            _RadialBrush.RadiusX = Math.Round((m_GradientDetailsRadialEllipse.ActualWidth / 2) / m_GradientDetailsRadialBorder.ActualWidth, 2);
        }
        /// <summary>
        /// Handles the LostFocus event of the m_GradientStartPointBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void m_GradientStartPointBox_LostFocus(object sender, RoutedEventArgs e)
        {
            //  Check for Empty Value
            if (String.IsNullOrEmpty(m_GradientStartPointBox.Text))
            {
                MessageBox.Show("Value can't be null !!! ", "EvsaNo", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                m_GradientStartPointBox.Text = "";
                m_GradientStartPointBox.Focus();
                return;
            }
            // InStr is 1-based and returns 0 when the comma is absent.
            if (Microsoft.VisualBasic.Strings.InStr(m_GradientStartPointBox.Text, ",") < 1)
            {
                MessageBox.Show("Invalid value entered !!! ", "EvsaNo", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                m_GradientStartPointBox.Text = "";
                m_GradientStartPointBox.Focus();
                return;
            }
            // Only the first two parts are checked and used; anything after a second comma is
            // ignored.
            string[] _strs = m_GradientStartPointBox.Text.Split(',');
            //  Check for numeric
            if (String.IsNullOrEmpty(_strs[0]) | !Microsoft.VisualBasic.Information.IsNumeric(_strs[0]))
            {
                MessageBox.Show("Invalid value entered !!! \r\nValue must be Numeric type. ", "EvsaNo", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                m_GradientStartPointBox.Text = "";
                m_GradientStartPointBox.Focus();
                return;
            }
            if (String.IsNullOrEmpty(_strs[1]) | !Microsoft.VisualBasic.Information.IsNumeric(_strs[1]))
            {
                MessageBox.Show("Invalid value entered !!! \r\nValue must be Numeric type. ", "EvsaNo", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                m_GradientStartPointBox.Text = "";
                m_GradientStartPointBox.Focus();
                return;
            }
            double xc = Convert.ToDouble(_strs[0]);
            double yc = Convert.ToDouble(_strs[1]);
            //  Check for out of 0 to 1
            if (xc > 1 | xc < 0)
            {
                MessageBox.Show("Invalid value entered !!! \r\nValue must be less than or equal 1 and greater or equal 0. ", "EvsaNo", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                m_GradientStartPointBox.Text = "";
                m_GradientStartPointBox.Focus();
                return;
            }
            if (yc > 1 | yc < 0)
            {
                MessageBox.Show("Invalid value entered !!! \r\nValue must be less than or equal 1 and greater or equal 0. ", "EvsaNo", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                m_GradientStartPointBox.Text = "";
                m_GradientStartPointBox.Focus();
                return;
            }
            //  Get new calculated values
            double x = Math.Round(xc * m_GradientDetailsLinearGrid.ActualWidth - m_GradientDetailsLinearTopThumb.Width / 2, 2);
            double y = Math.Round(yc * m_GradientDetailsLinearGrid.ActualHeight - m_GradientDetailsLinearTopThumb.Height / 2, 2);
            Canvas.SetLeft(m_GradientDetailsLinearTopThumb, x);
            Canvas.SetTop(m_GradientDetailsLinearTopThumb, y);
            //  Limit thumb position
            if (Canvas.GetLeft(m_GradientDetailsLinearTopThumb) < 0)
                Canvas.SetLeft(m_GradientDetailsLinearTopThumb, 0);
            if (Canvas.GetTop(m_GradientDetailsLinearTopThumb) < 0)
                Canvas.SetTop(m_GradientDetailsLinearTopThumb, 0);
            if (Canvas.GetLeft(m_GradientDetailsLinearTopThumb) > m_GradientDetailsLinearGrid.RenderSize.Width - m_GradientDetailsLinearTopThumb.Width / 2)
                Canvas.SetLeft(m_GradientDetailsLinearTopThumb, m_GradientDetailsLinearGrid.RenderSize.Width - m_GradientDetailsLinearTopThumb.Width / 2);
            if (Canvas.GetTop(m_GradientDetailsLinearTopThumb) > m_GradientDetailsLinearGrid.RenderSize.Height - m_GradientDetailsLinearTopThumb.Height / 2)
                Canvas.SetTop(m_GradientDetailsLinearTopThumb, m_GradientDetailsLinearGrid.RenderSize.Height - m_GradientDetailsLinearTopThumb.Height / 2);
            //  Get Translated Position
            Point gotPoint = new Point(Canvas.GetLeft(m_GradientDetailsLinearTopThumb) + m_GradientDetailsLinearTopThumb.Width / 2, Canvas.GetTop(m_GradientDetailsLinearTopThumb) + m_GradientDetailsLinearTopThumb.Height / 2);
            //  Set calculated positionss
            this.SetValue(X1Property, gotPoint.X);
            this.SetValue(Y1Property, gotPoint.Y);
            double theXCalc; if (gotPoint.X >= m_GradientDetailsLinearGrid.RenderSize.Width) theXCalc = Math.Round(gotPoint.X / m_GradientDetailsLinearGrid.RenderSize.Width, 2); else theXCalc = Math.Round(gotPoint.X / m_GradientDetailsLinearGrid.RenderSize.Width - 0.03, 2);
            double theYCalc; if (gotPoint.Y >= m_GradientDetailsLinearGrid.RenderSize.Height) theYCalc = Math.Round(gotPoint.Y / m_GradientDetailsLinearGrid.RenderSize.Height, 2); else theYCalc = Math.Round(gotPoint.Y / m_GradientDetailsLinearGrid.RenderSize.Height - 0.03, 2);
            this.SetValue(StartPointProperty, new Point(theXCalc, theYCalc));
            SelectedLinearBrush.StartPoint = StartPoint;
            //  Get Translated Position
            gotPoint = new Point(Canvas.GetLeft(m_GradientDetailsLinearBottomThumb) + m_GradientDetailsLinearBottomThumb.Width / 2, Canvas.GetTop(m_GradientDetailsLinearBottomThumb) + m_GradientDetailsLinearBottomThumb.Height / 2);
            // The end point is re-derived from its thumb as well, so after an edit both points
            // follow the same rule.
            this.SetValue(X2Property, gotPoint.X);
            this.SetValue(Y2Property, gotPoint.Y);
            if (gotPoint.X >= m_GradientDetailsLinearGrid.RenderSize.Width) theXCalc = Math.Round(gotPoint.X / m_GradientDetailsLinearGrid.RenderSize.Width, 2); else theXCalc = Math.Round(gotPoint.X / m_GradientDetailsLinearGrid.RenderSize.Width - 0.03, 2);
            if (gotPoint.Y >= m_GradientDetailsLinearGrid.RenderSize.Height) theYCalc = Math.Round(gotPoint.Y / m_GradientDetailsLinearGrid.RenderSize.Height, 2); else theYCalc = Math.Round(gotPoint.Y / m_GradientDetailsLinearGrid.RenderSize.Height - 0.03, 2);
            this.SetValue(EndPointProperty, new Point(theXCalc, theYCalc));
            SelectedLinearBrush.EndPoint = EndPoint;
        }
        /// <summary>
        /// Handles the LostFocus event of the m_GradientEndPointBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void m_GradientEndPointBox_LostFocus(object sender, RoutedEventArgs e)
        {
            //  Check for Empty Value
            if (String.IsNullOrEmpty(m_GradientEndPointBox.Text))
            {
                MessageBox.Show("Value can't be null !!! ", "EvsaNo", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                m_GradientEndPointBox.Text = "";
                m_GradientEndPointBox.Focus();
                return;
            }
            if (Microsoft.VisualBasic.Strings.InStr(m_GradientEndPointBox.Text, ",") < 1)
            {
                MessageBox.Show("Invalid value entered !!! ", "EvsaNo", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                m_GradientEndPointBox.Text = "";
                m_GradientEndPointBox.Focus();
                return;
            }
            string[] _strs = m_GradientEndPointBox.Text.Split(',');
            //  Check for numeric
            if (String.IsNullOrEmpty(_strs[0]) | !Microsoft.VisualBasic.Information.IsNumeric(_strs[0]))
            {
                MessageBox.Show("Invalid value entered !!! \r\nValue must be Numeric type. ", "EvsaNo", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                m_GradientEndPointBox.Text = "";
                m_GradientEndPointBox.Focus();
                return;
            }
            if (String.IsNullOrEmpty(_strs[1]) | !Microsoft.VisualBasic.Information.IsNumeric(_strs[1]))
            {
                MessageBox.Show("Invalid value entered !!! \r\nValue must be Numeric type. ", "EvsaNo", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                m_GradientEndPointBox.Text = "";
                m_GradientEndPointBox.Focus();
                return;
            }
            double xc = Convert.ToDouble(_strs[0]);
            double yc = Convert.ToDouble(_strs[1]);
            //  Check for out of 0 to 1
            if (xc > 1 | xc < 0)
            {
                MessageBox.Show("Invalid value entered !!! \r\nValue must be less than or equal 1 and greater or equal 0. ", "EvsaNo", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                m_GradientEndPointBox.Text = "";
                m_GradientEndPointBox.Focus();
                return;
            }
            if (yc > 1 | yc < 0)
            {
                MessageBox.Show("Invalid value entered !!! \r\nValue must be less than or equal 1 and greater or equal 0. ", "EvsaNo", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                m_GradientEndPointBox.Text = "";
                m_GradientEndPointBox.Focus();
                return;
            }
            //  Get new calculated values
            double x = Math.Round(xc * m_GradientDetailsLinearGrid.ActualWidth - m_GradientDetailsLinearTopThumb.Width / 2, 2);
            double y = Math.Round(yc * m_GradientDetailsLinearGrid.ActualHeight - m_GradientDetailsLinearTopThumb.Height / 2, 2);
            Canvas.SetLeft(m_GradientDetailsLinearBottomThumb, x);
            Canvas.SetTop(m_GradientDetailsLinearBottomThumb, y);
            //  Limit thumb position
            if (Canvas.GetLeft(m_GradientDetailsLinearBottomThumb) < 0)
                Canvas.SetLeft(m_GradientDetailsLinearBottomThumb, 0);
            if (Canvas.GetTop(m_GradientDetailsLinearBottomThumb) < 0)
                Canvas.SetTop(m_GradientDetailsLinearBottomThumb, 0);
            if (Canvas.GetLeft(m_GradientDetailsLinearBottomThumb) > m_GradientDetailsLinearGrid.RenderSize.Width - m_GradientDetailsLinearBottomThumb.Width / 2)
                Canvas.SetLeft(m_GradientDetailsLinearBottomThumb, m_GradientDetailsLinearGrid.RenderSize.Width - m_GradientDetailsLinearBottomThumb.Width / 2);
            if (Canvas.GetTop(m_GradientDetailsLinearBottomThumb) > m_GradientDetailsLinearGrid.RenderSize.Height - m_GradientDetailsLinearBottomThumb.Height / 2)
                Canvas.SetTop(m_GradientDetailsLinearBottomThumb, m_GradientDetailsLinearGrid.RenderSize.Height - m_GradientDetailsLinearBottomThumb.Height / 2);
            //  Get Translated Position
            Point gotPoint = new Point(Canvas.GetLeft(m_GradientDetailsLinearTopThumb) + m_GradientDetailsLinearTopThumb.Width / 2, Canvas.GetTop(m_GradientDetailsLinearTopThumb) + m_GradientDetailsLinearTopThumb.Height / 2);
            //  Set calculated positionss
            this.SetValue(X1Property, gotPoint.X);
            this.SetValue(Y1Property, gotPoint.Y);
            double theXCalc; if (gotPoint.X >= m_GradientDetailsLinearGrid.RenderSize.Width) theXCalc = Math.Round(gotPoint.X / m_GradientDetailsLinearGrid.RenderSize.Width, 2); else theXCalc = Math.Round(gotPoint.X / m_GradientDetailsLinearGrid.RenderSize.Width - 0.03, 2);
            double theYCalc; if (gotPoint.Y >= m_GradientDetailsLinearGrid.RenderSize.Height) theYCalc = Math.Round(gotPoint.Y / m_GradientDetailsLinearGrid.RenderSize.Height, 2); else theYCalc = Math.Round(gotPoint.Y / m_GradientDetailsLinearGrid.RenderSize.Height - 0.03, 2);
            this.SetValue(StartPointProperty, new Point(theXCalc, theYCalc));
            SelectedLinearBrush.StartPoint = StartPoint;
            //  Get Translated Position
            gotPoint = new Point(Canvas.GetLeft(m_GradientDetailsLinearBottomThumb) + m_GradientDetailsLinearBottomThumb.Width / 2, Canvas.GetTop(m_GradientDetailsLinearBottomThumb) + m_GradientDetailsLinearBottomThumb.Height / 2);
            this.SetValue(X2Property, gotPoint.X);
            this.SetValue(Y2Property, gotPoint.Y);
            if (gotPoint.X >= m_GradientDetailsLinearGrid.RenderSize.Width) theXCalc = Math.Round(gotPoint.X / m_GradientDetailsLinearGrid.RenderSize.Width, 2); else theXCalc = Math.Round(gotPoint.X / m_GradientDetailsLinearGrid.RenderSize.Width - 0.03, 2);
            if (gotPoint.Y >= m_GradientDetailsLinearGrid.RenderSize.Height) theYCalc = Math.Round(gotPoint.Y / m_GradientDetailsLinearGrid.RenderSize.Height, 2); else theYCalc = Math.Round(gotPoint.Y / m_GradientDetailsLinearGrid.RenderSize.Height - 0.03, 2);
            this.SetValue(EndPointProperty, new Point(theXCalc, theYCalc));
            SelectedLinearBrush.EndPoint = EndPoint;
        }
        /// <summary>
        /// Handles the LostFocus event of the m_GradientRadialCenterPointBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void m_GradientRadialCenterPointBox_LostFocus(object sender, RoutedEventArgs e)
        {
            //  Check for Empty Value
            if (String.IsNullOrEmpty(m_GradientRadialCenterPointBox.Text))
            {
                MessageBox.Show("Value can't be null !!! ", "EvsaNo", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                m_GradientRadialCenterPointBox.Text = "";
                m_GradientRadialCenterPointBox.Focus();
                return;
            }
            if (Microsoft.VisualBasic.Strings.InStr(m_GradientRadialCenterPointBox.Text, ",") < 1)
            {
                MessageBox.Show("Invalid value entered !!! ", "EvsaNo", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                m_GradientRadialCenterPointBox.Text = "";
                m_GradientRadialCenterPointBox.Focus();
                return;
            }
            string[] _strs = m_GradientRadialCenterPointBox.Text.Split(',');
            //  Check for numeric
            if (String.IsNullOrEmpty(_strs[0]) | !Microsoft.VisualBasic.Information.IsNumeric(_strs[0]))
            {
                MessageBox.Show("Invalid value entered !!! \r\nValue must be Numeric type. ", "EvsaNo", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                m_GradientRadialCenterPointBox.Text = "";
                m_GradientRadialCenterPointBox.Focus();
                return;
            }
            if (String.IsNullOrEmpty(_strs[1]) | !Microsoft.VisualBasic.Information.IsNumeric(_strs[1]))
            {
                MessageBox.Show("Invalid value entered !!! \r\nValue must be Numeric type. ", "EvsaNo", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                m_GradientRadialCenterPointBox.Text = "";
                m_GradientRadialCenterPointBox.Focus();
                return;
            }
            double xc = Convert.ToDouble(_strs[0]);
            double yc = Convert.ToDouble(_strs[1]);
            //  Check for out of 0 to 1
            if (xc > 1 | xc < 0)
            {
                MessageBox.Show("Invalid value entered !!! \r\nValue must be less than or equal 1 and greater or equal 0. ", "EvsaNo", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                m_GradientRadialCenterPointBox.Text = "";
                m_GradientRadialCenterPointBox.Focus();
                return;
            }
            if (yc > 1 | yc < 0)
            {
                MessageBox.Show("Invalid value entered !!! \r\nValue must be less than or equal 1 and greater or equal 0. ", "EvsaNo", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                m_GradientRadialCenterPointBox.Text = "";
                m_GradientRadialCenterPointBox.Focus();
                return;
            }
            this.SetValue(CenterProperty, new Point(xc, yc));
            SelectedRadialBrush.Center = Center;
        }

        /// <summary>
        /// Handles the Click event of the m_RemoveGradientstopButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void m_RemoveGradientstopButton_Click(object sender, RoutedEventArgs e)
        {

            string text = m_GradientDetailsStopRemoveBox.Text;
            // Same checks as the add box, except that a stop with this exact offset must already
            // exist.
            if (String.IsNullOrEmpty(text))
            {
                MessageBox.Show("Value must not empty !!! ", "EvsaNo", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                m_GradientDetailsStopRemoveBox.Focus();
            }
            else if (!Microsoft.VisualBasic.Information.IsNumeric(text))
            {
                MessageBox.Show("Value must be numeric type !!! ", "EvsaNo", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                m_GradientDetailsStopRemoveBox.Focus();
            }
            else if (Convert.ToDouble(text) < 0)
            {
                MessageBox.Show("Value must be zero or greater than zero !!! ", "EvsaNo", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                m_GradientDetailsStopRemoveBox.Focus();
            }
            else if (Convert.ToDouble(text) > 1)
            {
                MessageBox.Show("Value must be 1 or less than 1 !!! ", "EvsaNo", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                m_GradientDetailsStopRemoveBox.Focus();
            }
            else
            {
                double offset = Convert.ToDouble(text);
                GradientStop gs = GetGradientStopFromOffset(offset);
                if (gs == null)
                {
                    MessageBox.Show("Gradient stop does not exists in gradient collection !!! \r\nPlease Enter a different value for stop. ", "EvsaNo", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    m_GradientDetailsStopRemoveBox.Focus();
                }
                else
                {
                    // Removing from the shared collection updates the brushes at once. The last
                    // stop may go too; the thumbs are then rebuilt as none.
                    m_GradientBrushStopCollection.Remove(gs);
                    UpdateLinearBrushGradientStopThumb();
                }
            }
        }
        #endregion
    }
}
