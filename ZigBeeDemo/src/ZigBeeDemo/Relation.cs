/*
 * Ties a module to the UserControl that draws it and to the lines that connect it on a canvas.
 * EndPoint is the one line coming in from the parent; its X2/Y2 end sits at this control's centre.
 * BeginPoints are the lines going out to children; their X1/Y1 start there. Whenever the control's
 * layout updates, both kinds of end move to the control's current centre, so the lines follow a
 * moved node. Update polls the module and tells a callback whether its incoming line should show
 * an error.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows;
using CST9000.Base;

namespace ZigBeeDemo
{
    public class Relation
    {
        /// <summary>
        /// Receives true once the node has failed too many updates in a row, together with the line
        /// to recolour.
        /// </summary>
        public delegate void UpdateLineColorHandle(bool isError,Line line);

        private string _mac;
        private IModule _module;
        private UserControl _UC;
        private LineInfo _endLine;
        private List<Line> _beginPoints;
        /// <summary>
        /// Counts consecutive failed updates; any success resets it to zero.
        /// </summary>
        private int connectionErrorCount = 0;

        public Relation(IModule module)
        {
            // The MAC is taken once here; later changes to the module's MAC do not change this
            // relation's MAC.
            this._mac = module.MAC;
            this.Module = module;
        }

        public string MAC
        {
            get { return _mac; }
            set { _mac = value; }
        }

        public IModule Module
        {
            get { return _module; }
            set { _module = value; }
        }

        public UserControl UserControl
        {
            get { return _UC; }
            set 
            {
                // Detaching from the previous control first keeps one handler per relation, so a
                // replaced control no longer moves these lines.
                if (_UC != null)
                    _UC.LayoutUpdated -= _UC_LayoutUpdated;
                _UC = value;
                if (_UC != null)
                    _UC.LayoutUpdated += _UC_LayoutUpdated;
            }
        }

        /// <summary>
        /// LayoutUpdated事件在uc移动时，被触发，通过此种方式来修正线的位置
        /// 也就是说，当uc移动时，会触发连线的修正
        /// </summary>
        void _UC_LayoutUpdated(object sender, EventArgs e)
        {
            // Any exception while repositioning is swallowed so that later layout passes still
            // run.
            try
            {
                // Example: Left 100, Top 50 and size 40x20 put every line end at (120, 60).
                double left = Canvas.GetLeft(_UC);
                double top = Canvas.GetTop(_UC);
                double UCWidth = _UC.ActualWidth;
                double UCHeight = _UC.ActualHeight;
                
                //修改当前节点的打开点坐标
                if (EndPoint != null && EndPoint.Line != null)
                {
                    //打开点跟随当前节点移动
                    EndPoint.Line.X2 = left + UCWidth / 2;
                    EndPoint.Line.Y2 = top + UCHeight / 2;
                }

                //修改所有闭合点的坐标
                for (int i = 0; i < BeginPoints.Count; i++)
                {
                    //闭合点跟随当前节点移动
                    BeginPoints[i].X1 = left + UCWidth / 2;
                    BeginPoints[i].Y1 = top + UCHeight / 2;
                }
            }
            catch
            {

            }
        }

        public LineInfo EndPoint
        {
            get { return _endLine; }
            set{ _endLine = value; }
        }

        public List<Line> BeginPoints
        {
            get{ if (_beginPoints == null) _beginPoints = new List<Line>(); return _beginPoints;}            
        }

        public override bool Equals(object obj)
        {
            if (obj is Relation) 
            {
                Relation r = (Relation)obj;
                // Delegates to the module's Equals; a relation without a module equals nothing,
                // not even itself.
                if (r.Module == null || Module == null) return false;
                else return this.Module.Equals(r.Module);
            }
            else return false;
        }

        public override int GetHashCode()
        {
            if (Module != null)
                return Module.GetHashCode();
            else
                return base.GetHashCode();
        }
        public RelationCollection Collection { get; set; }

        public void Update(ZigBeeDevice device, UpdateType type, UpdateLineColorHandle handle)
        {            
            // Example: four failed updates in a row take the count to 4, the first value above 3,
            // so the callback gets true; a single success sends false again.
            if (!Module.Update(device, type))
                connectionErrorCount++;
            else
                connectionErrorCount = 0;
            // The failure count still changes for a relation without an incoming line, but the
            // callback is not called.
            if (EndPoint == null)
                return;
            if (connectionErrorCount > 3)
                handle(true, EndPoint.Line);
            else
                handle(false, EndPoint.Line);
        }
    }
}
