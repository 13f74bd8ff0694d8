/*
 * Fetches the XMLA metadata of one Analysis Services database and keeps its security definitions
 * for later lookup. The constructor sends a DISCOVER_XML_METADATA request, restricted to the given
 * database ID, through the cube server. It loads the reply into an XmlDocument and hands it to
 * ParsujZawartoscXML, which fills the three ID-keyed permission maps and the roles and
 * database-permission nodes. The public getters read that stored state and return the raw XML with
 * curly braces doubled, or an empty string when nothing was found.
 */
using System;
using System.Collections.Generic;
using System.Security;
using System.Text;
using MireMex.Model.Serwery;
using System.Xml;

namespace Model.Struktura
{
    public class MenadzerUprawnienKostkiOlap
    {
        /// <summary>
        /// True only when the query ran and the reply was parsed. It stays false after a failed
        /// connection or any exception. It is also true when the reply held no Database node and
        /// every map is empty.
        /// </summary>
        public bool Success { get; private set; }
        private XmlNode _roles;
        private XmlNode _databasePermissions;
        /// <summary>
        /// Each map below is keyed by the object's ID text and holds its whole permissions element;
        /// keys use the default case-sensitive string comparison.
        /// </summary>
        private readonly Dictionary<string, XmlNode> _dimensionPermissions = new Dictionary<string, XmlNode>();
        private readonly Dictionary<string, XmlNode> _cubePermissions = new Dictionary<string, XmlNode>();
        private readonly Dictionary<string, XmlNode> _dataSourcePermissions = new Dictionary<string, XmlNode>();

        public MenadzerUprawnienKostkiOlap(ISerwerKostek serwerKostek, string nazwaSQL)
        {
            Success = false;
            StringBuilder xmlaQuery = PrzygotujZapytanieXMLA(nazwaSQL);
            try
            {
                // Connects only if not already connected. When Polacz fails, the constructor
                // returns with Success false, and the finally block still calls Rozlacz.
                if (!serwerKostek.Polaczony() && !serwerKostek.Polacz("", false))
                {
                    return;
                }

                // ExecuteXmla is reached through a cast, so the server passed in must be a
                // SerwerKostekAnalysisServices at run time.
                string xmlaResult = (serwerKostek as SerwerKostekAnalysisServices).ExecuteXmla(xmlaQuery.ToString());

                XmlDocument doc = new XmlDocument();
                // With no resolver, LoadXml does not fetch external DTDs or entities referenced by
                // the reply.
                doc.XmlResolver = null;
                XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
                ns.AddNamespace("nsReturn", @"urn:schemas-microsoft-com:xml-analysis");
                ns.AddNamespace("nsRoot", @"urn:schemas-microsoft-com:xml-analysis:rowset");
                ns.AddNamespace("xars", @"http://schemas.microsoft.com/analysisservices/2003/engine");
                doc.LoadXml(xmlaResult);

                ParsujZawartoscXML(doc, ns);

                Success = true;
            }
            finally
            {
                // Runs on every exit path, including the early return and exceptions, so the
                // connection is closed even when it was already open before the call.
                serwerKostek.Rozlacz();
            }
        }

        private void ParsujZawartoscXML(XmlDocument doc, XmlNamespaceManager ns)
        {
            // The rowset reply wraps the metadata as root/row/METADATA/Database. If that path is
            // absent, nothing is stored and all getters return empty strings.
            XmlNode databaseNode = doc.SelectSingleNode(@"//nsRoot:root/nsRoot:row/nsRoot:METADATA/xars:Database", ns);

            if (databaseNode != null)
            {
                XmlNode dimensionsNode = databaseNode.SelectSingleNode(@"xars:Dimensions", ns);
                if (dimensionsNode != null)
                {
                    XmlNodeList dimensions = dimensionsNode.SelectNodes(@"xars:Dimension", ns);

                    if (dimensions != null)
                    {
                        foreach (XmlNode dimension in dimensions)
                        {
                            XmlNode id = dimension.SelectSingleNode(@"xars:ID", ns);
                            XmlNode dimensionPermission = dimension.SelectSingleNode(@"xars:DimensionPermissions", ns);

                            // Entries lacking an ID or a permissions element are skipped. A
                            // repeated ID makes Dictionary.Add throw ArgumentException, which
                            // leaves Success false.
                            if (id != null && dimensionPermission != null)
                                _dimensionPermissions.Add(id.InnerText, dimensionPermission);
                        }
                    }
                }

                XmlNode cubesNode = databaseNode.SelectSingleNode(@"xars:Cubes", ns);

                if (cubesNode != null)
                {
                    XmlNodeList cubes = cubesNode.SelectNodes(@"xars:Cube", ns);

                    if (cubes != null)
                    {
                        foreach (XmlNode cube in cubes)
                        {
                            XmlNode id = cube.SelectSingleNode(@"xars:ID", ns);
                            XmlNode cubePermission = cube.SelectSingleNode(@"xars:CubePermissions", ns);

                            if (id != null && cubePermission != null)
                                _cubePermissions.Add(id.InnerText, cubePermission);
                        }
                    }
                }

                XmlNode dataSourcesNode = databaseNode.SelectSingleNode(@"xars:DataSources", ns);

                if (dataSourcesNode != null)
                {
                    XmlNodeList dataSources = dataSourcesNode.SelectNodes(@"xars:DataSource", ns);

                    if (dataSources != null)
                    {
                        foreach (XmlNode dataSource in dataSources)
                        {
                            XmlNode id = dataSource.SelectSingleNode(@"xars:ID", ns);
                            XmlNode dataSourcePermission = dataSource.SelectSingleNode(@"xars:DataSourcePermissions", ns);

                            if (id != null && dataSourcePermission != null)
                                _dataSourcePermissions.Add(id.InnerText, dataSourcePermission);
                        }
                    }
                }

                // Either node stays null when the database defines no roles or database
                // permissions, and the matching getter then returns an empty string.
                _roles = databaseNode.SelectSingleNode(@"xars:Roles", ns);
                _databasePermissions = databaseNode.SelectSingleNode(@"xars:DatabasePermissions", ns);
            }

            return;
        }

        private static StringBuilder PrzygotujZapytanieXMLA(string nazwaSQL)
        {
            StringBuilder xmlaQuery = new StringBuilder();
            xmlaQuery.AppendFormat(@"<Discover xmlns=""urn:schemas-microsoft-com:xml-analysis"">");
            xmlaQuery.AppendFormat(@"	<RequestType>DISCOVER_XML_METADATA</RequestType>");
            xmlaQuery.AppendFormat(@"	<Restrictions>");
            xmlaQuery.AppendFormat(@"		<RestrictionList xmlns=""urn:schemas-microsoft-com:xml-analysis"">");
            // SecurityElement.Escape turns XML special characters into entities, so a name like
            // A&B is sent as A&amp;B and the request stays well-formed.
            xmlaQuery.AppendFormat(@"			<DatabaseID>{0}</DatabaseID>", SecurityElement.Escape(nazwaSQL));
            xmlaQuery.AppendFormat(@"		</RestrictionList>");
            xmlaQuery.AppendFormat(@"	</Restrictions>");
            xmlaQuery.AppendFormat(@"	<Properties>");
            xmlaQuery.AppendFormat(@"	</Properties>");
            xmlaQuery.AppendFormat(@"</Discover>");
            return xmlaQuery;
        }

        public string DimensionPermission( string id )
        {
            // Braces are doubled, so text {x} inside the XML comes back as {{x}}, which
            // String.Format would turn back into {x} if the result is used in a format string. An
            // unknown ID yields an empty string.
            return _dimensionPermissions.ContainsKey( id ) ? _dimensionPermissions[id].OuterXml.Replace( "{", "{{" ).Replace( "}", "}}" ) : "";
        }

        public string CubePermission(string id)
        {
            return _cubePermissions.ContainsKey(id) ? _cubePermissions[id].OuterXml.Replace("{", "{{").Replace("}", "}}") : "";
        }

        public string DataSourcePermission(string id)
        {
            return _dataSourcePermissions.ContainsKey(id) ? _dataSourcePermissions[id].OuterXml.Replace("{", "{{").Replace("}", "}}") : "";
        }

        public string Roles()
        {
            return _roles != null ? _roles.OuterXml.Replace("{", "{{").Replace("}", "}}") : "";
        }

        public string DatabasePermissions()
        {
            return _databasePermissions != null ? _databasePermissions.OuterXml.Replace("{", "{{").Replace("}", "}}") : "";
        }
    }
}
