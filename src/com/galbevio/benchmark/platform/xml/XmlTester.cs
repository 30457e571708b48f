/*
 * Measures how many times per second a stored XML file of person records can be parsed. SaxParser
 * streams the XML with an XmlReader and builds a list of PersonType objects, and PersonType only
 * holds the field values it copies. XmlTester opens the file from Unity's streaming assets and
 * parses it either with SaxParser or with DOMParser. It repeats the parse until a time limit
 * passes and returns the rate, and doTest adds three such rates together.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Xml;

namespace com.galbevio.benchmark.platform.xml {
    class PersonType {
        private int id;
        private String lastName;
        private String postCode;
        private String address1;
        private String address2;
        private String firstName;
        private String country;
        private String city;

        public PersonType() {

        }

        public void setId(int id) {
            this.id = id;
        }

        public int getId() {
            return id;
        }

        public void setLastName(String lastName) {
            this.lastName = lastName;
        }

        public String getLastName() {
            return lastName;
        }

        public void setPostCode(String postCode) {
            this.postCode = postCode;
        }

        public String getPostCode() {
            return postCode;
        }

        public void setAddress1(String address1) {
            this.address1 = address1;
        }

        public String getAddress1() {
            return address1;
        }

        public void setAddress2(String address2) {
            this.address2 = address2;
        }

        public String getAddress2() {
            return address2;
        }

        public void setFirstName(String firstName) {
            this.firstName = firstName;
        }

        public String getFirstName() {
            return firstName;
        }

        public void setCountry(String country) {
            this.country = country;
        }

        public String getCountry() {
            return country;
        }

        public void setCity(String city) {
            this.city = city;
        }

        public String getCity() {
            return city;
        }
    }


    class SaxParser {
        public SaxParser() {

        }

        /// <summary>
        /// Walks the nodes in document order, keeping the current person and the latest text value.
        /// Each field is stored when its end tag is read, and a person is added to the list at its
        /// own end tag. Field elements must sit inside a person element, because person is null
        /// until the first person start tag.
        /// </summary>
        public List<PersonType> parser(Stream stream) {
            XmlReader reader = XmlReader.Create(stream);
            List<PersonType> persons = new List<PersonType>();
            string txt = null;
            PersonType person = null;
            while (reader.Read()) {
                switch (reader.NodeType) {
                    case XmlNodeType.Element:
                        // Cleared at each start tag, so an empty element gives an empty field.
                        txt = String.Empty;
                        if (reader.LocalName.Equals("person")) {
                            person = new PersonType();
                            // GetAttribute returns null when the id attribute is missing, so the
                            // id then stays 0. Non-numeric text makes Convert.ToInt32 throw, and
                            // doDOMTest catches that and returns 0.
                            string id = reader.GetAttribute("id", String.Empty);
                            if (id != null) {
                                person.setId(Convert.ToInt32(id));
                            }
                        }
                        break;
                    case XmlNodeType.Text:
                        // Whitespace-only text between tags comes as a Whitespace node under
                        // default reader settings, so it does not replace the text of a field.
                        txt = reader.Value;
                        break;
                    case XmlNodeType.ProcessingInstruction:
                    case XmlNodeType.XmlDeclaration:
                        break;
                    case XmlNodeType.Comment:
                        break;
                    case XmlNodeType.EndElement:
                        // LocalName ignores any namespace prefix, so a tag such as p:city still
                        // matches "city".
                        string endElement = reader.LocalName;
                        if (endElement.Equals("person")) {
                            persons.Add(person);
                        } else if (endElement.Equals("lastName")) {
                            person.setLastName(txt);
                        } else if (endElement.Equals("postCode")) {
                            person.setPostCode(txt);
                        } else if (endElement.Equals("address1")) {
                            person.setAddress1(txt);
                        } else if (endElement.Equals("address2")) {
                            person.setAddress2(txt);
                        } else if (endElement.Equals("firstName")) {
                            person.setFirstName(txt);
                        } else if (endElement.Equals("country")) {
                            person.setCountry(txt);
                        } else if (endElement.Equals("city")) {
                            person.setCity(txt);
                        }
                        break;
                    case XmlNodeType.EndEntity:
                        break;
                }
            }
            return persons;
        }
    }

    class XmlTester {
        public XmlTester() {

        }

        private Stream getXmlFileStream() {
            string path = Application.streamingAssetsPath + "/person_300_xml";
            // The caller gets the StreamReader's underlying stream and disposes it through its
            // using declaration.
            StreamReader reader = new StreamReader(File.OpenRead(path));
            return reader.BaseStream;
        }

        private void testDOM() {
            using Stream inputStream = getXmlFileStream();
            DOMParser parser = new DOMParser();
            parser.parser(inputStream);
        }

        private void testSax() {
            using Stream inputStream = getXmlFileStream();
            SaxParser parser = new SaxParser();
            parser.parser(inputStream);
        }

        /// <summary>
        /// Types 0 and 2 run the SAX parse, type 1 runs the DOM parse, and any other type returns 0
        /// at once. The loop always runs at least once, and it checks the elapsed time only after a
        /// full parse finishes.
        /// </summary>
        public double doDOMTest(int type, int time_to_run) {
            double time_to_run_millisecs = time_to_run * 1000;
            double millisecsdiff;
            int i = 0;

            System.Diagnostics.Stopwatch stopWatch = new System.Diagnostics.Stopwatch();
            stopWatch.Start();
            do {
                try {
                    switch (type) {
                        case 1:
                            testDOM();
                            break;
                        case 2:
                        case 0:
                            testSax();
                            break;
                        default:
                            return 0;
                    }
                } catch (Exception e) {
                    // Any failure is logged and scored as 0, so a broken run adds nothing to
                    // doTest's sum.
                    DebugLog.logError(e.ToString());
                    return 0;
                }
                // Elapsed ticks divided by ticks per second give seconds, which are then scaled to
                // milliseconds.
                millisecsdiff = stopWatch.ElapsedTicks / (double) System.Diagnostics.Stopwatch.Frequency * 1000;
                i++;
            } while (millisecsdiff < time_to_run_millisecs);

            // The result is parses per second. For example, with time_to_run set to 2, 50 parses
            // finishing at 2010 ms give 50 * 1000 / 2010, about 24.9.
            return ((double) i * 1000) / (millisecsdiff);
        }

        /// <summary>
        /// Runs SAX, then DOM, then SAX again, for at least 2 seconds each, and returns the sum of
        /// the three rates.
        /// </summary>
        public double doTest() {
            double result = 0;
            result += doDOMTest(0, 2);
            result += doDOMTest(1, 2);
            result += doDOMTest(2, 2);
            return result;
        }
    }
}
