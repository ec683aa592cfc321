// Stand-in for ComponentOne's C1.WPF.FlexReport (C1FlexReport and the members BMTModel calls).
// A plain stand-in for a report renderer: Load reads the named report's definition (layout width,
// sections, sub-sections, groups and fields) from the report file, the code's own fields and data
// source are held, and Render / Generate lay nothing out.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Media;
using System.Xml.Linq;
using C1.WPF.Document;

namespace C1.WPF.FlexReport
{
    public enum FieldAlignEnum { LeftTop, CenterTop, RightTop, LeftMiddle, CenterMiddle, RightMiddle, LeftBottom, CenterBottom, RightBottom }

    public enum AnchorEnum { None, Position, TopAndBottom, Area }

    public enum AutoSizeBehavior { None, CanGrow, CanShrink, GrowOnly }

    public enum SortEnum { NoSort, Ascending, Descending }

    /// <summary>A field's text: a literal, or an expression over the data source's columns.</summary>
    public class ScriptObjectValue
    {
        public string Expression { get; set; }

        public static implicit operator ScriptObjectValue(string expression)
        {
            return new ScriptObjectValue { Expression = expression };
        }
    }

    public class FontHolder
    {
        public string Name { get; set; }
        public double Size { get; set; }
    }

    public class TextField
    {
        public string Name { get; set; }
        public ScriptObjectValue Text { get; set; } = new ScriptObjectValue();
        public FieldAlignEnum Align { get; set; }
        public AnchorEnum Anchor { get; set; }
        public AutoSizeBehavior AutoHeight { get; set; }
        public double Top { get; set; }
        public double Left { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public double MarginTop { get; set; }
        public double MarginLeft { get; set; }
        public double MarginBottom { get; set; }
        public double MarginRight { get; set; }
        public bool WordWrap { get; set; }
        public bool Visible { get; set; } = true;
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public Border Border { get; set; }
        public FontHolder Font { get; } = new FontHolder();
    }

    public class FieldCollection : List<TextField>
    {
    }

    public class SubSection
    {
        public string Name { get; set; }
        public bool Visible { get; set; } = true;
        public double Height { get; set; }
        public AutoSizeBehavior AutoHeight { get; set; }
        public FieldCollection Fields { get; } = new FieldCollection();
    }

    public class Section
    {
        public string Name { get; set; }
        public double Height { get; set; }
        public List<SubSection> SubSections { get; } = new List<SubSection>();
        public FieldCollection Fields { get; } = new FieldCollection();
    }

    public class SectionCollection
    {
        public Section Header { get; internal set; } = new Section { Name = "Header" };
        public Section PageHeader { get; internal set; } = new Section { Name = "PageHeader" };
        public Section Detail { get; internal set; } = new Section { Name = "Detail" };
        public Section Footer { get; internal set; } = new Section { Name = "Footer" };
        public Section PageFooter { get; internal set; } = new Section { Name = "PageFooter" };
    }

    public class Group
    {
        public string Name { get; set; }
        public string GroupBy { get; set; }
        public SortEnum Sort { get; set; }
        public Section SectionHeader { get; } = new Section { Name = "GroupHeader" };
    }

    public class ReportLayout
    {
        /// <summary>Width of the printable area in twips.</summary>
        public double Width { get; set; }
    }

    public class DataSourceHolder
    {
        public object Recordset { get; set; }
    }

    public class C1FlexReport
    {
        public string ReportName { get; set; }
        public C1PageSettings PageSettings { get; set; }
        public ReportLayout Layout { get; } = new ReportLayout();
        public SectionCollection Sections { get; } = new SectionCollection();
        public List<Group> Groups { get; } = new List<Group>();
        public DataSourceHolder DataSource { get; } = new DataSourceHolder();

        /// <summary>True once Generate has run.</summary>
        public bool IsGenerated { get; private set; }

        /// <summary>Reads the definition of <paramref name="reportName"/> from the report file.</summary>
        public void Load(string fileName, string reportName)
        {
            // This stub reads only the layout width, section and sub-section names and heights,
            // sub-section visibility, group names and GroupBy, and each field's name, text and
            // bounds. Field alignment, fonts, colors, borders and group sorting keep their
            // defaults, whereas C1FlexReport loads everything the definition holds. A section type
            // missing from the file keeps what an earlier Load or the defaults set, whereas
            // C1FlexReport replaces the whole definition.
            var document = XDocument.Load(fileName);
            var report = document.Root.Elements("Report").FirstOrDefault(r => (string)r.Attribute("Name") == reportName);
            if (report == null)
            {
                throw new ArgumentException(string.Format("Report '{0}' is not defined in '{1}'.", reportName, fileName));
            }

            ReportName = reportName;
            Layout.Width = ReadDouble(report.Element("Layout"), "Width");
            Groups.Clear();
            foreach (var element in report.Elements("Section"))
            {
                var section = ReadSection(element);
                switch ((string)element.Attribute("Type"))
                {
                    case "Header": Sections.Header = section; break;
                    case "PageHeader": Sections.PageHeader = section; break;
                    case "Detail": Sections.Detail = section; break;
                    case "Footer": Sections.Footer = section; break;
                    case "PageFooter": Sections.PageFooter = section; break;
                    default: throw new FormatException("Unknown section type in " + fileName);
                }
            }
            foreach (var element in report.Elements("Group"))
            {
                var group = new Group
                {
                    Name = (string)element.Attribute("Name"),
                    GroupBy = (string)element.Attribute("GroupBy"),
                };
                var header = element.Element("Section");
                if (header != null)
                {
                    group.SectionHeader.Height = ReadDouble(header, "Height");
                    // Only the group header's height and sub-sections are copied in this stub; its
                    // name and any fields placed directly in it are dropped, unlike C1FlexReport,
                    // which keeps them.
                    group.SectionHeader.SubSections.AddRange(ReadSection(header).SubSections);
                }
                Groups.Add(group);
            }
        }

        /// <summary>
        /// Empty in this stub, whereas C1FlexReport renders the report's pages from its data
        /// source. DataSource.Recordset is stored but never read here.
        /// </summary>
        public void Render()
        {
        }

        public void Generate()
        {
            IsGenerated = true;
        }

        private static Section ReadSection(XElement element)
        {
            var section = new Section
            {
                Name = (string)element.Attribute("Name"),
                Height = ReadDouble(element, "Height"),
            };
            section.Fields.AddRange(element.Elements("Field").Select(ReadField));
            foreach (var sub in element.Elements("SubSection"))
            {
                var subSection = new SubSection
                {
                    Name = (string)sub.Attribute("Name"),
                    Height = ReadDouble(sub, "Height"),
                    Visible = (bool?)sub.Attribute("Visible") ?? true,
                };
                subSection.Fields.AddRange(sub.Elements("Field").Select(ReadField));
                section.SubSections.Add(subSection);
            }
            return section;
        }

        private static TextField ReadField(XElement element)
        {
            return new TextField
            {
                Name = (string)element.Attribute("Name"),
                Text = (string)element.Attribute("Text"),
                Left = ReadDouble(element, "Left"),
                Top = ReadDouble(element, "Top"),
                Width = ReadDouble(element, "Width"),
                Height = ReadDouble(element, "Height"),
            };
        }

        private static double ReadDouble(XElement element, string name)
        {
            var attribute = element?.Attribute(name);
            return attribute == null ? 0 : double.Parse(attribute.Value, CultureInfo.InvariantCulture);
        }
    }
}
