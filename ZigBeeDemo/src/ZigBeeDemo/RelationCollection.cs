/*
 * Keeps every Relation of the network in a list and finds them by MAC with linear scans. Parent
 * and child links are not stored as references; they are derived each time by comparing a module's
 * ParentMAC with relation MACs. NewLine draws the first line between a parent and a child.
 * UpdateLines later moves an existing line when a module reports a different parent, shifting it
 * from the former parent's BeginPoints to the new one's and updating the child's EndPoint. Line
 * ends sit at the centre of each node's control on the canvas.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CST9000.Base;
using System.Windows.Shapes;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Controls;

namespace ZigBeeDemo
{
    public class RelationCollection : List<Relation>
    {
        /// <summary>
        /// This hides List.Add rather than overriding it, so the Collection back-reference is set
        /// only when Add is called through a RelationCollection reference.
        /// </summary>
        public new void  Add(Relation relation)
        {
            relation.Collection = this;
            base.Add(relation);
        }
        /// <summary>
        /// 集合中包含指定的mac地址返回位置
        /// </summary>
        /// <param name="MAC">mac地址</param>
        /// <returns>集合中包含mac地址返回位置</returns>
        public int ContainsMAC(string MAC)
        {
            // The first matching relation wins, and -1 means no relation has that MAC.
            for (int i = 0; i < this.Count; i++)
			{
                if (this[i].MAC == MAC)
                    return i;
			}
            return -1;
        }

        public Relation this[IModule module]
        {
            get
            {
                // Looks up by the module's current MAC, which can differ from the MAC a relation
                // copied when it was built.
                return this[module.MAC];
            }
        }

        public Relation this[string MAC]
        {
            get 
            {
                for (int i = 0; i < this.Count; i++)
                {
                    // The first match wins; the result is null when no relation has this MAC.
                    if (this[i].MAC == MAC)
                        return this[i];
                }
                return null;
            }
        }

        /// <summary>
        /// 根据集合中的mac和parentMac来更新节点的闭合状态
        /// </summary>
        internal void UpdateLines()
        {
            foreach (Relation relation in this)
            {
                // A relation whose ParentMAC matches no relation in the collection has no line
                // moved for it.
                Relation parent = this[relation.Module.ParentMAC];
                if (parent == null)//没有父节点，说明是计算机
                {
                    continue;
                }
                //通过目前的结构，自己的父节点改变，而线没有更新的情况下会引起循环
                if (relation.EndPoint != null && parent.MAC != relation.EndPoint.ParentNodeMAC)
                {
                    // Only relations that already have a line are handled, and the same Line
                    // object is reattached rather than drawn again, so the canvas keeps a single
                    // line per child.
                    Line line = relation.EndPoint.Line;

                    #region
                    // The line joins the new parent's outgoing list first; the former parent is
                    // found through the MAC still held in the old EndPoint.
                    parent.BeginPoints.Add(line);
                    Relation formerParent = this[relation.EndPoint.ParentNodeMAC];
                    if (formerParent != null)
                    {
                        if (formerParent.BeginPoints.Contains(line))
                        {
                            formerParent.BeginPoints.Remove(line);
                        }
                    }
                    // The new LineInfo records the new parent's MAC, so the next pass sees no
                    // change and leaves the line alone.
                    relation.EndPoint = new LineInfo(line, parent.MAC);
                    #endregion

                    //更新线的坐标
                    double parentX = Canvas.GetLeft(parent.UserControl);
                    double parentY = Canvas.GetTop(parent.UserControl);

                    // ActualWidth is 0 before the control has been laid out, so the declared Width
                    // is used instead.
                    double parentWidth = parent.UserControl.ActualWidth != 0 ? parent.UserControl.ActualWidth : parent.UserControl.Width;
                    double parentHeight = parent.UserControl.ActualHeight != 0 ? parent.UserControl.ActualHeight : parent.UserControl.Height;

                    double relatonX = Canvas.GetLeft(relation.UserControl);
                    double relationY = Canvas.GetTop(relation.UserControl);

                    double relationWidth = relation.UserControl.ActualWidth != 0 ? relation.UserControl.ActualWidth : relation.UserControl.Width;
                    double relationHeight = relation.UserControl.ActualHeight != 0 ? relation.UserControl.ActualHeight : relation.UserControl.Height;
                    
                    // Canvas.GetLeft and GetTop return NaN when no position was set, and NaN is
                    // treated as 0. Example: Left 200 and width 60 put the end at X 230.
                    line.X1 = parentWidth / 2 + (double.IsNaN(parentX) ? 0 : parentX);
                    line.Y1 = parentHeight / 2 + (double.IsNaN(parentY) ? 0 : parentY);
                    line.X2 = relationWidth / 2 + (double.IsNaN(relatonX) ? 0 : relatonX);
                    line.Y2 = relationHeight / 2 + (double.IsNaN(relationY) ? 0 : relationY);
                }
            }
        }

        public Relation[] GetChildren(Relation current)
        {
            List<Relation> children = new List<Relation>();
            foreach (Relation relation in this)
            {
                // Children are the relations whose module's ParentMAC equals this relation's MAC;
                // the array is empty when there are none.
                if (relation.Module.ParentMAC == current.MAC)
                    children.Add(relation);
            }
            return children.ToArray();
        }

        public Relation GetParent(Relation relation)
        {
            foreach (Relation r in this)
            {
                // Returns the first relation whose MAC equals this module's ParentMAC, or null
                // when there is none.
                if (relation.Module.ParentMAC == r.MAC)
                    return r;
            }
            return null;
        }

        public Relation GetComputerKey()
        {
            foreach (Relation r in this)
            {
                // The computer relation is recognised by its module type, not by MAC; the first
                // one found is returned.
                if (r.Module is Computer)
                    return r;
            }
            return null;
        }

        /// <summary>
        /// 通过XY来确定线的两个端点,如果线已经被画出来,就返回null
        /// </summary>
        /// <param name="parent">父节点</param>
        /// <param name="child">字节点</param>
        /// <returns>两端点之间的线</returns>
        public Line NewLine(Relation parent, Relation child)
        {
            // No line is made without a parent or from a node to itself.
            if (parent == null || parent.MAC == child.MAC)
                return null;
            // Returns null when the child's line already points to this parent, so repeated calls
            // do not stack lines.
            if (child.EndPoint != null && child.EndPoint.ParentNodeMAC == parent.MAC)
                return null;

            double parentX = Canvas.GetLeft(parent.UserControl);
            double parentY = Canvas.GetTop(parent.UserControl);

            double parentWidth = parent.UserControl.ActualWidth != 0 ? parent.UserControl.ActualWidth :parent.UserControl.Width;
            double parentHeight = parent.UserControl.ActualHeight != 0 ? parent.UserControl.ActualHeight : parent.UserControl.Height;
            double relatonX = Canvas.GetLeft(child.UserControl);
            double relationY = Canvas.GetTop(child.UserControl);

            double relationWidth = child.UserControl.ActualWidth != 0 ? child.UserControl.ActualWidth : child.UserControl.Width;
            double relationHeight = child.UserControl.ActualHeight != 0 ? child.UserControl.ActualHeight : child.UserControl.Height;

            // New lines are blue, 2 wide, with a drop shadow, and are returned to the caller.
            Line line = new Line();
            line.Effect = new DropShadowEffect();
            line.Stroke = Brushes.Blue;
            line.StrokeThickness = 2;
            line.X1 = parentWidth / 2 + (double.IsNaN(parentX)?0:parentX);
            line.Y1 = parentHeight / 2 + (double.IsNaN(parentY) ? 0 : parentY);
            line.X2 = relationWidth / 2 + (double.IsNaN(relatonX) ? 0 : relatonX);
            line.Y2 = relationHeight / 2 + (double.IsNaN(relationY) ? 0 : relationY);

            // Registering both ends lets each control's LayoutUpdated handler move this line: the
            // parent moves X1/Y1 and the child moves X2/Y2.
            child.EndPoint = new LineInfo(line, parent.MAC);
            parent.BeginPoints.Add(line);
            return line;
        }
    }
}
