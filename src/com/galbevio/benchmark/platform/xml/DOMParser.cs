/*
 * Reads an XML stream into a list of person records. The whole document is loaded into memory
 * first, so malformed XML throws before any record is built. Each element named person becomes one
 * record, in document order, with its id and the text of its child elements. A field whose child
 * element is missing keeps whatever value PersonType gives it by default.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace com.galbevio.benchmark.platform.xml {
    class DOMParser {
        public DOMParser() {

        }

        /// <summary>
        /// Loads the whole document, then builds one record per "person" element from its id
        /// attribute and the text of its child elements.
        /// </summary>
        public List<PersonType> parser(Stream stream) {
            XmlDocument document = new XmlDocument();
            document.Load(stream);
            List<PersonType> persons = new List<PersonType>();
            // Matches by qualified name at any depth, so a person nested inside another person
            // also yields its own record.
            foreach (XmlElement element in document.GetElementsByTagName("person")) {
                PersonType person = new PersonType();
                string id = element.GetAttribute("id");
                // A missing id attribute gives an empty string and leaves the id unset. A value
                // that is not an int makes Convert.ToInt32 throw, and the whole parse fails.
                if (id.Length > 0) {
                    person.setId(Convert.ToInt32(id));
                }
                foreach (XmlNode child in element.ChildNodes) {
                    // Matching on LocalName ignores any namespace prefix. Text nodes, whitespace
                    // and unknown elements match no case and are skipped. A repeated element
                    // overwrites the earlier value, and InnerText joins the text of all its
                    // descendants.
                    switch (child.LocalName) {
                        case "firstName":
                            person.setFirstName(child.InnerText);
                            break;
                        case "lastName":
                            person.setLastName(child.InnerText);
                            break;
                        case "address1":
                            person.setAddress1(child.InnerText);
                            break;
                        case "address2":
                            person.setAddress2(child.InnerText);
                            break;
                        case "postCode":
                            person.setPostCode(child.InnerText);
                            break;
                        case "city":
                            person.setCity(child.InnerText);
                            break;
                        case "country":
                            person.setCountry(child.InnerText);
                            break;
                    }
                }
                persons.Add(person);
            }
            return persons;
        }
    }
}
