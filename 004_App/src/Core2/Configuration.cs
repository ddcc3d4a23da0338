/*
 * Builds a game configuration from an XML file and turns it into a playable item. Load reads the
 * root version first, then the descriptor (its kind, optional bounds and a payload that depends on
 * the kind), then the groups of content items. The descriptor must be read first because its kind
 * decides how each item is parsed. Any malformed part stops loading through the Assert helpers.
 * Afterwards CreateSource and CreateRunner pick a rotator from the descriptor's kind and bounds
 * and hand it this Configuration, so the rotator reads the groups directly. Group, BoundedValue
 * and Descriptor are plain holders whose setters guard their ranges.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using App.Strings;
using Core;
using Exercises;
using Game;
using NumberWords;

namespace Core2
{
    /// <summary>
    /// A numbered set of content items. The loader gives each group a unique, non-negative id and
    /// at least one item, and the rotators look groups up by this id.
    /// </summary>
    class Group
    {
        private int groupId;
        private List<ContentItem> items;

        public Group()
        {
            groupId = 0;
            items = new List<ContentItem>();
        }

        public int GroupId
        {
            get { return groupId; }
            set
            {
                // Negative ids are rejected; zero is allowed and is also the default.
                Assert.AssertTrue(value >= 0, StringTable.Text382());
                groupId = value;
            }
        }

        /// <summary>
        /// The list itself is returned, so callers add to it and reorder it in place: the loader
        /// fills it and ListRotator shuffles it.
        /// </summary>
        public List<ContentItem> Items
        {
            get { return items; }
        }

        public override string ToString()
        {
            return string.Format(StringTable.Text383(), groupId, items.Count);
        }
    }

    /// <summary>
    /// An optional range with a current value. Each setter checks its value against the other
    /// fields as they are at that moment, so the order of assignment matters (see ReadBounds).
    /// </summary>
    class BoundedValue
    {
        private bool enabled;
        private int minimum;
        private int maximum;
        private int current;

        public BoundedValue()
        {
            // All fields start at zero, so at first only zero passes for Current, and no Minimum
            // above zero can be set until Maximum is raised.
            enabled = false;
            minimum = 0;
            maximum = 0;
            current = 0;
        }

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }

        public int Minimum
        {
            get { return minimum; }
            set
            {
                Assert.AssertTrue(value <= maximum, StringTable.Text384());
                minimum = value;
            }
        }

        public int Maximum
        {
            get { return maximum; }
            set
            {
                Assert.AssertTrue(value >= minimum, StringTable.Text385());
                maximum = value;
            }
        }

        public int Current
        {
            get { return current; }
            set
            {
                // Current must lie inside the closed range: with Minimum 2 and Maximum 5, a value
                // of 3 passes and 6 fails.
                Assert.AssertTrue(value >= minimum && value <= maximum, StringTable.Text386());
                current = value;
            }
        }

        public override string ToString()
        {
            if (enabled)
            {
                return string.Format(StringTable.Text387(), current, minimum, maximum);
            }

            return StringTable.Text388();
        }
    }

    /// <summary>
    /// Describes which kind of game the configuration holds, its optional bounds, and a payload
    /// that depends on the kind. The payload is null for Active, Completed and Failed, and a list
    /// of choices for Exited.
    /// </summary>
    class Descriptor
    {
        private Phase kind;
        private BoundedValue bounds;
        private object payload;

        public Descriptor()
        {
            // Idle marks a descriptor whose kind has not been read yet. The Kind setter refuses
            // Idle, so a descriptor can never be set back to it.
            kind = Phase.Idle;
            bounds = new BoundedValue();
        }

        public Phase Kind
        {
            get { return kind; }
            set
            {
                Assert.AssertNotEqual<Phase>(value, Phase.Idle, StringTable.Text389());
                kind = value;
            }
        }

        public object Payload
        {
            get { return payload; }
            set { payload = value; }
        }

        public BoundedValue Bounds
        {
            get { return bounds; }
        }
    }

    class Configuration
    {
        private int version;
        private readonly Descriptor descriptor;
        private readonly List<Group> groups;

        /// <summary>
        /// The constructor is private, so Load is the only way to get an instance. The version
        /// starts at 1, the only value Load accepts.
        /// </summary>
        private Configuration()
        {
            version = 1;
            descriptor = new Descriptor();
            groups = new List<Group>();
        }

        public int Version
        {
            get { return version; }
            set
            {
                Assert.AssertTrue(value >= 1, StringTable.Text382());
                version = value;
            }
        }

        public Descriptor Descriptor
        {
            get { return descriptor; }
        }

        public List<Group> Groups
        {
            get { return groups; }
        }

        /// <summary>
        /// Wraps a newly built source template in a LevelEntry and a ResourceKey tagged with the
        /// descriptor's kind. Each call builds a new template and a new rotator.
        /// </summary>
        public ResourceKey CreateRunner()
        {
            return new ResourceKey(new LevelEntry(CreateSource()), descriptor.Kind);
        }

        public Template CreateSource()
        {
            ITimedItem item = CreateItem();
            return new SingleItemTemplate(StringTable.Text390(), StringTable.Text391(), descriptor.Kind, item);
        }

        /// <summary>
        /// Active with bounds gives RangeRotator, Active without bounds gives SequentialRotator,
        /// and Exited gives ListRotator. Any other kind ends in Assert.Unreachable. Each rotator's
        /// constructor checks again the kind and bounds it needs.
        /// </summary>
        private ITimedItem CreateItem()
        {
            switch (descriptor.Kind)
            {
                case Phase.Active:
                    if (descriptor.Bounds.Enabled)
                    {
                        return new RangeRotator(this);
                    }
                    return new SequentialRotator(this);
                case Phase.Exited:
                    return new ListRotator(this);
                default:
                    return Assert.Unreachable<ITimedItem>(StringTable.Text392());
            }
        }

        public static Configuration Load(string path)
        {
            XDocument document = XDocument.Load(path);
            Configuration configuration = new Configuration();

            // The version attribute is required and must parse as an integer. Any value other than
            // 1 is refused before anything else is read.
            int version = ReadIntAttribute(document.Root, StringTable.Text393());
            Assert.AssertEqual<int>(version, 1, StringTable.Text394(), version);
            configuration.Version = version;

            // The descriptor is read before the groups because ReadGroups picks its item parser
            // from Descriptor.Kind.
            ReadDescriptor(document.Root.Element(StringTable.Text395()), configuration.Descriptor);
            ReadGroups(document.Root.Element(StringTable.Text396()), configuration);

            return configuration;
        }

        private static void ReadGroups(XElement element, Configuration configuration)
        {
            Assert.AssertNotNull(element, StringTable.Text397());

            // The parser must produce the type the rotators cast items to: QuizContent for Active
            // and ChoiceAnswer for Exited.
            Func<XElement, ContentItem> reader = null;
            Phase kind = configuration.Descriptor.Kind;
            switch (kind)
            {
                case Phase.Active:
                    reader = ReadQuizContent;
                    break;
                case Phase.Exited:
                    reader = ReadChoiceAnswer;
                    break;
                default:
                    reader = Assert.Unreachable<Func<XElement, ContentItem>>(StringTable.Text398(), configuration.Descriptor.Kind);
                    break;
            }

            foreach (XElement groupElement in element.Elements(StringTable.Text399()))
            {
                Group group = new Group();
                group.GroupId = ReadIntAttribute(groupElement, StringTable.Text400());

                // Each id is compared only with groups already added, so a repeated id fails at
                // its second occurrence. This uniqueness is what lets the rotators look groups up
                // with SingleOrDefault.
                Assert.AssertFalse(configuration.Groups.Any(g => g.GroupId == group.GroupId), StringTable.Text401(), group.GroupId);

                foreach (XElement itemElement in groupElement.Elements(StringTable.Text402()))
                {
                    group.Items.Add(reader(itemElement));
                }

                // A group with no item elements is rejected, so a rotator can always take item 0
                // of any group.
                Assert.AssertTrue(group.Items.Count > 0, StringTable.Text403(), group.GroupId);
                configuration.Groups.Add(group);
            }
        }

        private static ContentItem ReadQuizContent(XElement element)
        {
            Assert.AssertNotNull(element, StringTable.Text404());

            QuizContent content = new QuizContent();
            ((ContentItem)content).Content(ReadElement(element, StringTable.Text405()));
            Assert.AssertFalse(string.IsNullOrWhiteSpace(((ContentItem)content).Content()), StringTable.Text406());

            // Each answer element adds one answer, and an answer without the correct-flag
            // attribute counts as wrong. The check after the loop needs exactly one correct answer
            // and at least one wrong one: one correct and three wrong passes, while two correct
            // answers or a single answer fails.
            int correct = 0;
            int wrong = 0;
            foreach (XElement answerElement in element.Elements(StringTable.Text407()))
            {
                Answer answer = new Answer();
                answer.Text(answerElement.Value);
                answer.IsCorrect(ReadBoolAttribute(answerElement, StringTable.Text357(), true, false));
                Assert.AssertFalse(string.IsNullOrWhiteSpace(answer.Text()), StringTable.Text408());

                if (answer.IsCorrect())
                {
                    correct++;
                }
                else
                {
                    wrong++;
                }

                content.Content().Add(answer);
            }

            Assert.AssertTrue(correct == 1 && wrong >= 1, StringTable.Text409());
            return content;
        }

        private static ContentItem ReadChoiceAnswer(XElement element)
        {
            Assert.AssertNotNull(element, StringTable.Text404());

            ChoiceAnswer answer = new ChoiceAnswer();
            ((ContentItem)answer).Content(ReadElement(element, StringTable.Text410()));
            // The index element is required, and int.Parse throws on text that is not numeric.
            answer.Index(ReadIntElement(element, StringTable.Text411()));
            return answer;
        }

        private static void ReadDescriptor(XElement element, Descriptor descriptor)
        {
            Assert.AssertNotNull(element, StringTable.Text412());

            // Kind is set before the payload because ReadPayload branches on it.
            descriptor.Kind = ReadKindElement(element, StringTable.Text413());
            // The bounds are read from a child element that may be missing. A missing element
            // leaves bounds off.
            ReadBounds(element.Element(StringTable.Text399()), descriptor.Bounds);
            descriptor.Payload = ReadPayload(element.Element(StringTable.Text414()), descriptor.Kind);
        }

        private static void ReadBounds(XElement element, BoundedValue bounds)
        {
            // Bounds are on only when the element exists and its flag attribute reads as true. A
            // missing attribute counts as false, and then no range values are read.
            bounds.Enabled = element != null && ReadBoolAttribute(element, StringTable.Text415(), true, false);
            if (bounds.Enabled)
            {
                // Maximum is first opened to the widest value so any minimum can be set, then the
                // real maximum is checked against it. Current is set last so it is checked against both.
                bounds.Maximum = int.MaxValue;
                // Worked example with minimum 2, maximum 5 and current 3: Maximum becomes
                // int.MaxValue, Minimum 2 passes, Maximum 5 passes since 5 ≥ 2, and Current 3
                // passes. Setting Minimum to 2 while Maximum was still 0 would fail.
                bounds.Minimum = ReadIntElement(element, StringTable.Text416());
                bounds.Maximum = ReadIntElement(element, StringTable.Text417());
                bounds.Current = ReadIntElement(element, StringTable.Text418());
            }
        }

        private static object ReadPayload(XElement element, Phase kind)
        {
            // Active, Completed and Failed carry no payload, and Exited needs its choice list. Any
            // other kind, such as Paused, is refused.
            switch (kind)
            {
                case Phase.Active:
                    return null;
                case Phase.Completed:
                    return null;
                case Phase.Failed:
                    return null;
                case Phase.Exited:
                    return ReadChoices(element);
                default:
                    return Assert.Unreachable<object>(StringTable.Text419());
            }
        }

        private static List<Choice> ReadChoices(XElement element)
        {
            // The choices element is required for Exited configurations. If it has no choice
            // children, an empty list is returned.
            Assert.AssertNotNull(element, StringTable.Text420());

            List<Choice> choices = new List<Choice>();
            foreach (XElement choiceElement in element.Elements(StringTable.Text421()))
            {
                Choice choice = new Choice();
                choice.Text = choiceElement.Value;
                // Each choice must have text. The text is trimmed after this check, and choices
                // are kept in document order.
                Assert.AssertFalse(string.IsNullOrEmpty(choice.Text), StringTable.Text422());
                choice.Text = choice.Text.Trim();
                choices.Add(choice);
            }

            return choices;
        }

        /// <summary>
        /// Parses a yes/no attribute. The value is lower-cased and trimmed, then matched against
        /// three spellings for true and three for false, and any other text fails. When the
        /// attribute is absent and optional is true, defaultValue is returned.
        /// </summary>
        private static bool ReadBoolAttribute(XElement element, string name, bool optional = false, bool defaultValue = false)
        {
            Assert.AssertNotNull(element, StringTable.Text423());

            XAttribute attribute = element.Attribute(name);
            if (attribute == null)
            {
                if (optional)
                {
                    return defaultValue;
                }

                Assert.Fail(StringTable.Text424(), name, element.Name);
            }

            string text = (attribute.Value ?? StringTable.Text163()).ToLowerInvariant().Trim();
            if (text == StringTable.Text003() || text == StringTable.Text425() || text == StringTable.Text426())
            {
                return true;
            }

            if (text == StringTable.Text427() || text == StringTable.Text428() || text == StringTable.Text429())
            {
                return false;
            }

            return Assert.Unreachable<bool>(StringTable.Text430(), text);
        }

        /// <summary>
        /// Reads a required integer attribute. int.Parse throws FormatException on non-numeric text
        /// and OverflowException outside the int range, instead of failing through Assert.
        /// </summary>
        private static int ReadIntAttribute(XElement element, string name)
        {
            Assert.AssertNotNull(element, StringTable.Text423());

            XAttribute attribute = element.Attribute(name);
            Assert.AssertNotNull(attribute, StringTable.Text424(), name, element.Name);
            return int.Parse(attribute.Value);
        }

        /// <summary>
        /// Returns the child's whole text value. For a child with nested elements, this is the
        /// concatenated text of all its descendants.
        /// </summary>
        private static string ReadElement(XElement element, string name)
        {
            Assert.AssertNotNull(element, StringTable.Text423());

            XElement child = element.Element(name);
            Assert.AssertNotNull(child, StringTable.Text431(), name, element.Name);
            return child.Value;
        }

        private static int ReadIntElement(XElement element, string name)
        {
            Assert.AssertNotNull(element, StringTable.Text423());

            XElement child = element.Element(name);
            Assert.AssertNotNull(child, StringTable.Text431(), name, element.Name);
            return int.Parse(child.Value);
        }

        /// <summary>
        /// ModeConverter.Parse converts the kind text, and the Descriptor.Kind setter then rejects
        /// Idle.
        /// </summary>
        private static Phase ReadKindElement(XElement element, string name)
        {
            Assert.AssertNotNull(element, StringTable.Text423());

            XElement child = element.Element(name);
            Assert.AssertNotNull(child, StringTable.Text431(), name, element.Name);
            return ModeConverter.Parse(child.Value);
        }
    }
}
