/*
 * Represents one input object of the diagram: a point when Points[1] is null, otherwise a segment,
 * together with the sites built for it and links to the elements it is joined with. Linking is
 * two-way: the constructors that take elements add each side to the other's ComponentElement, and
 * Clear removes this element from every linked element again. Group indexes travel along these
 * links, since SetGroupIndex and Gruppierung spread one shared index over connected elements. With
 * the temporary flag, the previous value is kept so TempBeenden can restore it or TempSichern can
 * drop it.
 */
using System.Collections.Generic;

namespace Thiessen.Core.Linear.AddAlgorithm
{
    internal class Element
    {
        /// <summary>
        /// Shared counter for element Ids; it is incremented before each new element reads it.
        /// </summary>
        public static int ELEMENT_ID_COUNTER;
        /// <summary>
        /// 0 means the element belongs to no group; Gruppierung treats only positive values as
        /// groups.
        /// </summary>
        private int m_groupIndex;
        /// <summary>
        /// -1 when nothing is saved; otherwise it holds the group index from before the first
        /// temporary change.
        /// </summary>
        private int m_indexLock;

        public int Id { get; set; }
        /// <summary>
        /// Slot 0 is the point or the segment start; slot 1 is the segment end, or null for a point
        /// element.
        /// </summary>
        public Point2D[] Points { get; set; }
        public SiteList Sites { get; set; }
        public ElementList ComponentElement { get; set; }

        /// <summary>
        /// Without arguments, a point element at the origin is created.
        /// </summary>
        public Element()
        {
            this.Points = new Point2D[2];
            this.Sites = new SiteList(7);
            this.ComponentElement = new ElementList(10);
            this.m_groupIndex = 0;
            this.m_indexLock = -1;
            Element.ELEMENT_ID_COUNTER++;
            this.Id = ELEMENT_ID_COUNTER;
            this.Points[0] = new Point2D(0, 0);
            this.Points[1] = null;
        }
        public Element(Point2D point2D)
        {
            this.Points = new Point2D[2];
            this.Sites = new SiteList(7);
            this.ComponentElement = new ElementList(10);
            this.m_groupIndex = 0;
            this.m_indexLock = -1;
            Element.ELEMENT_ID_COUNTER++;
            this.Id = ELEMENT_ID_COUNTER;
            this.Points[0] = point2D;
            this.Points[1] = null;
        }
        public Element(Point2D startPoint, Point2D endPoint)
        {
            this.Points = new Point2D[2];
            this.Sites = new SiteList(7);
            this.ComponentElement = new ElementList(10);
            this.m_groupIndex = 0;
            this.m_indexLock = -1;
            Element.ELEMENT_ID_COUNTER++;
            this.Id = ELEMENT_ID_COUNTER;
            this.Points[0] = startPoint;
            this.Points[1] = endPoint;
        }
        /// <summary>
        /// Builds a segment from the first point of each given element and links all three both
        /// ways, so group changes on any of them reach the others.
        /// </summary>
        public Element(Element startElement, Element endElement)
        {
            this.Points = new Point2D[2];
            this.Sites = new SiteList(7);
            this.ComponentElement = new ElementList(10);
            this.m_groupIndex = 0;
            this.m_indexLock = -1;
            Element.ELEMENT_ID_COUNTER++;
            this.Id = ELEMENT_ID_COUNTER;
            this.Points[0] = startElement.Points[0];
            this.Points[1] = endElement.Points[0];
            this.ComponentElement.Add(startElement);
            this.ComponentElement.Add(endElement);
            startElement.ComponentElement.Add(this);
            endElement.ComponentElement.Add(this);
        }
        /// <summary>
        /// Same as the two-element constructor, but only the start element is linked; endPoint has
        /// no element of its own.
        /// </summary>
        public Element(Element startElement, Point2D endPoint)
        {
            this.Points = new Point2D[2];
            this.Sites = new SiteList(7);
            this.ComponentElement = new ElementList(10);
            this.m_groupIndex = 0;
            this.m_indexLock = -1;
            Element.ELEMENT_ID_COUNTER++;
            this.Id = ELEMENT_ID_COUNTER;
            this.Points[0] = startElement.Points[0];
            this.Points[1] = endPoint;
            this.ComponentElement.Add(startElement);
            startElement.ComponentElement.Add(this);

        }
        /// <summary>
        /// Takes its geometry from a point or line site; a site of any other kind leaves both
        /// points null. The site is added, and its Archetype is always set to this element.
        /// </summary>
        public Element(Site csite)
        {
            this.Points = new Point2D[2];
            this.Sites = new SiteList(7);
            this.ComponentElement = new ElementList(10);
            this.m_groupIndex = 0;
            this.m_indexLock = -1;
            Element.ELEMENT_ID_COUNTER++;
            this.Id = ELEMENT_ID_COUNTER;
            if (csite.IsPointSite())
            {
                this.Points[0] = (Point2D)csite.Position;
                this.Points[1] = null;
            }
            else
            {
                if (csite.IsLineSite())
                {
                    this.Points[0] = ((Line2D)csite.Position).Start;
                    this.Points[1] = ((Line2D)csite.Position).End;
                }
            }
            this.AddSite(csite);
            csite.Archetype = this;
        }
        /// <summary>
        /// Points are set only when startSite is a point site, and slot 1 only when both sites are
        /// point sites. Each site adopts this element as Archetype only if it has none yet.
        /// </summary>
        public Element(Site startSite, Site endSite)
        {
            this.Points = new Point2D[2];
            this.Sites = new SiteList(7);
            this.ComponentElement = new ElementList(10);
            this.m_groupIndex = 0;
            this.m_indexLock = -1;
            Element.ELEMENT_ID_COUNTER++;
            this.Id = ELEMENT_ID_COUNTER;
            if (startSite.IsPointSite())
            {
                this.Points[0] = (Point2D)startSite.Position;
                if (endSite.IsPointSite())
                {
                    this.Points[1] = (Point2D)endSite.Position;
                }
            }
            AddSite(startSite);
            AddSite(endSite);
            if (startSite.Archetype == null)
            {
                startSite.Archetype = this;
            }
            if (endSite.Archetype == null)
            {
                endSite.Archetype = this;
            }
        }
        /// <summary>
        /// Unlinks this element from every linked element before clearing its own list, so none of
        /// them keeps a reference to it. The group state returns to ungrouped with nothing saved.
        /// </summary>
        public void Clear()
        {
            Points[0] = null;
            Points[1] = null;
            Sites.Clear();
            m_groupIndex = 0;
            m_indexLock = -1;
            foreach (Element component in ComponentElement)
            {
                component.VerbundLoesen(this);
            }
            ComponentElement.Clear();
        }
        public void VerbundLoesen(Element celement)
        {
            ComponentElement.Remove(celement);
        }
        public void AddSite(Site site)
        {
            Sites.Add(site);
        }
        public void RemoveSite(Site csite)
        {
            Sites.Remove(csite);
        }
        /// <summary>
        /// Spreads the index through all linked elements; the early return on an equal index stops
        /// the recursion on cycles. With temporary set, the value before the first change is kept so
        /// TempBeenden can restore it.
        /// </summary>
        public void SetGroupIndex(int i, bool temporary)
        {
            if (this.m_groupIndex == i)
            {
                return;
            }
            if (temporary && m_indexLock == -1)
            {
                m_indexLock = m_groupIndex;
            }

            this.m_groupIndex = i;
            foreach (Element component in ComponentElement)
            {
                component.SetGroupIndex(i, temporary);
            }
            Sites.SetGroupIndex(this);

        }
        /// <summary>
        /// Restores only this element's own saved index, then passes the element to
        /// Sites.SetGroupIndex. Linked elements keep their current values unless the caller ends
        /// them too.
        /// </summary>
        public void TempBeenden()
        {
            if (m_indexLock > -1)
            {
                m_groupIndex = m_indexLock;
                Sites.SetGroupIndex(this);
                m_indexLock = -1;
            }
        }
        /// <summary>
        /// Drops the saved index, which makes the current group final.
        /// </summary>
        public void TempSichern()
        {
            m_indexLock = -1;
        }
        /// <summary>
        /// An element whose Points[0] is null counts as neither a point here nor a segment in
        /// Position.
        /// </summary>
        public bool IsPoint()
        {
            return (Points[0] != null && Points[1] == null);
        }
        /// <summary>
        /// Builds a new Line2D on every call for segments, so the returned lines are not shared
        /// with the element.
        /// </summary>
        public object Position()
        {
            if (this.Points[0] != null)
            {
                if (this.Points[1] == null)
                {
                    return this.Points[0];
                }
                else
                {
                    Line2D line = new Line2D(Points[0], Points[1]);
                    return line;
                }
            }
            else
            {
                return null;
            }
        }
        public int ComponentElementCount()
        {
            return ComponentElement.Count;
        }
        public int Gruppenindex()
        {
            return m_groupIndex;
        }
        public double Abstand(Point2D point2D)
        {
            if (IsPoint())
            {
                return ThiessenUtils.Distance(point2D, Points[0]);
            }
            else
            {
                return ThiessenUtils.Distance(point2D, Points[0], Points[1]);
            }
        }
        /// <summary>
        /// Gives all three elements the smallest positive group index among them, treating 0 as no
        /// group. Example: indexes 0, 5 and 3 give 5 after the second element and 3 after the
        /// third. Each element not already at 3 is then set through SetGroupIndex, which also
        /// carries 3 to its linked elements. If all three indexes are 0, nothing changes.
        /// </summary>
        public static void Gruppierung(Element celement, Element celement1, Element celement2, bool temporary)
        {
            int groupIndex = celement.m_groupIndex;
            if (groupIndex == 0)
            {
                groupIndex = celement1.m_groupIndex;
            }
            else
            {
                if (groupIndex > celement1.m_groupIndex && celement1.m_groupIndex > 0)
                {
                    groupIndex = celement1.m_groupIndex;
                }
            }
            if (groupIndex == 0)
            {
                groupIndex = celement2.m_groupIndex;
            }
            else
            {
                if (groupIndex > celement2.m_groupIndex && celement2.m_groupIndex > 0)
                {
                    groupIndex = celement2.m_groupIndex;
                }
            }
            if (celement.m_groupIndex != groupIndex)
            {
                celement.SetGroupIndex(groupIndex, temporary);
            }
            if (celement1.m_groupIndex != groupIndex)
            {
                celement1.SetGroupIndex(groupIndex, temporary);
            }
            if (celement2.m_groupIndex != groupIndex)
            {
                celement2.SetGroupIndex(groupIndex, temporary);
            }
        }
        /// <summary>
        /// Builds debug text with the Id, geometry, site ids, linked element ids and group;
        /// Points[0] must be set.
        /// </summary>
        public static string toString(Element celement)
        {
            string s = "Nr. " + celement.Id + ", ";
            if (celement.Points[1] == null)
            {
                s = s + "  Punkt (" + celement.Points[0].GetX() + " , " + celement.Points[0].GetY() + ") \n";
            }
            else
            {
                s = s + "  Segment (" + celement.Points[0].GetX() + "," + celement.Points[0].GetY() + ") bis ((" + celement.Points[1].GetX() + "," + celement.Points[1].GetY() + ") \n";
            }
            s = s + " Sites : ";
            for (int j = 0; j < celement.Sites.Count; j++)
            {
                s = s + celement.Sites[j].Id + ",";
            }
            s = s + "    Verbund : ";
            for (int i = 0; i < celement.ComponentElement.Count; i++)
            {
                s = s + celement.ComponentElement[i].Id + ",";
            }
            s = s + "    Gruppe : " + celement.m_groupIndex;
            s = s + "\n";
            return s;
        }
    }

}
