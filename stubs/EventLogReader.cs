// Stand-in: the Windows event log reader (System.Diagnostics.Eventing.Reader), which Mono lacks.
// A log named N is read from the file N.xml, a list of Windows event XML records (<Events><Event
// xmlns=...>...</Event>...</Events>), in the folder that the environment variable
// VIDEOSCALER_EVENTLOG_DIR names; with no such folder or file the log is empty. The query's XPath is
// applied to each record as Windows applies it.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;

namespace System.Diagnostics.Eventing.Reader
{
    public enum PathType { LogName = 1, FilePath = 2 }

    public class EventLogQuery
    {
        public EventLogQuery(string path, PathType pathType, string query)
        {
            Path = path;
            Query = query;
        }

        public string Path { get; }
        public string Query { get; }
        public bool ReverseDirection { get; set; }
    }

    public class EventLogReader : IDisposable
    {
        private readonly Queue<XElement> _records;

        public EventLogReader(EventLogQuery eventQuery)
        {
            string folder = Environment.GetEnvironmentVariable("VIDEOSCALER_EVENTLOG_DIR") ?? "";
            string file = System.IO.Path.Combine(folder, eventQuery.Path + ".xml");
            var records = folder != "" && File.Exists(file)
                ? XDocument.Load(file).Root!.Elements().Where(e => Matches(e, eventQuery.Query))
                : Enumerable.Empty<XElement>();
            _records = new Queue<XElement>(eventQuery.ReverseDirection ? records.Reverse() : records);
        }

        // Windows evaluates the query with the event schema's namespace as the default one.
        private static bool Matches(XElement record, string query)
        {
            var plain = new XElement(record);
            foreach (var e in plain.DescendantsAndSelf())
            {
                e.Name = e.Name.LocalName;
                e.Attributes().Where(a => a.IsNamespaceDeclaration).Remove();
            }
            return new XDocument(plain).XPathSelectElement(query) != null;
        }

        public EventRecord? ReadEvent() => _records.Count > 0 ? new EventRecord(_records.Dequeue()) : null;

        public void Dispose() { }
    }

    public class EventRecord : IDisposable
    {
        private readonly XElement _xml;

        public EventRecord(XElement xml) => _xml = xml;

        public string ToXml() => _xml.ToString(SaveOptions.DisableFormatting);

        public void Dispose() { }
    }
}
