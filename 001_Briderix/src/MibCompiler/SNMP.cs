/*
 * Reads SNMP MIB module text from a stream and reports each recognised construct through
 * caller-supplied callbacks: module headers, import groups, OBJECT IDENTIFIER and
 * MODULE-IDENTITY-style assignments, object and notification types, SMIv1 traps, textual
 * conventions, and object or notification groups. Parse makes one pass over the lines, splitting
 * each into tokens. Boolean mode flags and string accumulators persist across lines, so a
 * construct may span any number of lines and is reported only once its closing token has been
 * seen. Each callback receives one of the nested EventArgs classes, which carry the gathered text
 * after trimming and normalising. The second namespace holds a Dictionary subclass whose hiding
 * members lock on a shared SyncRoot, and an Engine whose uptime is computed from a stored
 * StartTime.
 */
#define TRACE
#pragma warning disable 1591

namespace MibCompiler
{
    #region Using Directives
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using Briderix.Snmp;
    #endregion

    /// <summary>
    /// Has no fields. All parsing is done by the static Parse method, which keeps its state in
    /// locals for the duration of one call.
    /// </summary>
    internal class MibReader
    {
        internal MibReader()
        {
        }

        #region Events
        /// <summary>
        /// Callback signatures used by Parse. Parse always passes null as the sender, so handlers
        /// must rely only on the event arguments.
        /// </summary>
        internal delegate void IdentifierHandler(object sender, IdentifierEventArgs e);
        internal delegate void TrapHandler(object sender, TrapEventArgs e);
        internal delegate void NotificationHandler(object sender, NotificationEventArgs e);
        internal delegate void TextualConventionHandler(object sender, TextualConventionEventArgs e);
        internal delegate void ObjectTypeHandler(object sender, ObjectTypeEventArgs e);
        internal delegate void ObjectGroupHandler(object sender, ObjectGroupEventArgs e);
        internal delegate void ImportHandler(object sender, ImportEventArgs e);
        #endregion

        #region Parse Methods
        /// <summary>
        /// Reads the stream to its end, one line at a time, and invokes the matching callback as
        /// each construct closes, so events arrive in source order. moduleDefinitionMethod is
        /// called once per DEFINITIONS keyword and importDefinitionMethod once per FROM clause. A
        /// construct still open when the stream ends is not reported. Any exception, including one
        /// thrown by a callback, is rethrown wrapped with the current module name and line number.
        /// </summary>
        internal static void Parse(Stream stream, ObjectTypeHandler objectTypeDefinitionMethod,
            TrapHandler trapTypeDefinitionMethod, NotificationHandler notificationTypeDefinitionMethod,
            IdentifierHandler objectIdentifierDefinitionMethod, TextualConventionHandler textConventionDefinitionMethod,
            ObjectGroupHandler objectGroupDefinitionMethod, ImportHandler importDefinitionMethod,
            ImportHandler moduleDefinitionMethod)
        {
            #region Setup

            // linecounter counts every line read, blank ones included, so it matches the physical
            // line number used in error messages.
            var line = string.Empty;
            var linecounter = 0;

            // inmibcomment is true between a -- marker and either the end of the line or the next
            // --. startparsing is true outside a module body, that is, before DEFINITIONS and
            // after END. The other in... flags mark which construct is being collected. They are
            // tested in a fixed else-if order, so at most one construct branch handles a token.
            var inmibcomment = false;
            var insmi = false;
            var inobjectdef = false;
            var intraptypedef = false;
            var inimports = false;
            var inmacro = false;
            var inobjectidentifierdef = false;
            var innotificationdef = false;
            var intextconvention = false;
            var innodedef = false;
            // inquote is true inside a double-quoted string, so keywords, -- and ::= inside
            // description text are not treated as syntax.
            var inquote = false;
            // firstImport is true while import names are being collected. It becomes false once
            // FROM has been seen, and then the next token is the source module.
            var firstImport = true;
            var inmoduledefinition = false;
            // inlangdef marks a textual convention whose SYNTAX may be complete. The next token
            // either continues the syntax with { or causes the convention to be reported.
            var inlangdef = false;
            var startparsing = true;

            // quoteTuple strips spaces and double quotes from quoted clauses. line2Tuple strips
            // spaces and braces from brace-delimited lists such as OID values.
            var quoteTuple = new[] {' ', '"'};
            var line2Tuple = new[] {' ', '{', '}'};
            #endregion
            #region Intelligence
            // Accumulators for the construct being collected. Most clauses append each following
            // token plus a trailing space, and the fields are reset to empty after the construct
            // is reported. definition holds the current module name. langValue holds the
            // descriptor of a pending MODULE-IDENTITY-like clause, and oidAssignment a descriptor
            // awaiting its OID value. previousToken holds the last significant token, which
            // supplies construct names.
            var name = string.Empty;
            var syntax = string.Empty;
            var access = string.Empty;
            var status = string.Empty;
            var units = string.Empty;
            var defval = string.Empty;
            var reference = string.Empty;
            var index = string.Empty;
            var augments = string.Empty;
            var description = string.Empty;
            var oidValues = string.Empty;
            var enterprise = string.Empty;
            var variables = string.Empty;
            var objectsToken = string.Empty;
            var notificationsToken = string.Empty;
            var displayHint = string.Empty;
            var definition = string.Empty;
            var currentToken = string.Empty;
            var oidAssignment = string.Empty;
            var langValue = string.Empty;
            var previousToken = string.Empty;
            // Names gathered before FROM. They are passed to the import callback and then cleared
            // for the next group.
            var importedNames = new List<string>();
            #endregion

            var sr = new StreamReader(stream);
            try
            {
                do
                {
                    // A -- comment ends at the end of its line, so the comment state never carries
                    // over to the next line.
                    inmibcomment = false;
                    line = sr.ReadLine();
                    linecounter++;
                    if (line == null) {break;}
                    line = line.Trim();
                    // Blank lines are skipped, but they were already counted.
                    if (line == "") {continue;}

                    // Padding braces, comment markers and ::= with spaces makes them separate
                    // tokens even when written without spaces. For example, ::={ system 1 } yields
                    // the tokens ::=, {, system, 1 and }. Tabs become spaces so that splitting on
                    // one character is enough.
                    line = line.Replace("{", " { ");
                    line = line.Replace("}", " } ");
                    line = line.Replace("\t", " ");
                    line = line.Replace("--", " -- ");
                    line = line.Replace("::=", " ::= ");

                    string[] tokens;
                    // Inside IMPORTS, commas also split, so a, b, c yields three names. Doubled
                    // separators produce empty tokens, which the loop skips.
                    if (inimports)
                        tokens = line.Split(new[]{' ', ','});
                    else
                        tokens = line.Split(' ');
                    for (var i = 0; i < tokens.Length; i++)
                    {
                        if (tokens[i].Length == 0) { continue;}
                        // A -- outside a quoted string toggles the comment, so a second -- on the
                        // same line closes it.
                        if ((tokens[i] == "--") && (!inquote))
                        {
                            inmibcomment = !inmibcomment; // Comments

                            // Within a module body the marker itself goes no further, so on this
                            // path it never becomes previousToken. Before DEFINITIONS, or while a
                            // textual convention is pending, it still falls through; in the
                            // pending case, a comment after SYNTAX can then trigger the report.
                            if ((!startparsing) && (!inlangdef)) continue;
                        }
                        else if (startparsing)
                        {
                            if ((tokens[i] == "{") && (!inmibcomment)) insmi = true;
                            if ((!insmi) && (!inmibcomment) && (tokens[i] != "DEFINITIONS")) definition += tokens[i];
                            if (tokens[i] == "}") insmi = false;
                        }

                        // The previous token judged a textual convention's SYNTAX complete. If
                        // this token is {, the syntax continues, as when INTEGER ends one line and
                        // { up(1), down(2) } follows on the next, and the flag is simply dropped.
                        // Any other token reports the convention and clears its fields, and the
                        // token itself is then processed with intextconvention off.
                        if (inlangdef)
                        {
                            inlangdef = false;
                            if (tokens[i] != "{")
                            {
                                currentToken = string.Empty;
                                intextconvention = false;
                                Status conventionStatus;
                                // status holds the text after STATUS with a trailing space. An
                                // empty or unparseable value gives Status.Uninitialized.
                                if (status != null && status.Length > 0)
                                    try
                                    {
                                        conventionStatus = (Status) Enum.Parse(typeof (Status), status, true);
                                    }
                                    catch
                                    {
                                        conventionStatus = Status.Uninitialized;
                                    }
                                else
                                    conventionStatus = Status.Uninitialized;

                                textConventionDefinitionMethod(null, new TextualConventionEventArgs(name.Trim(), displayHint.Trim(quoteTuple), conventionStatus,
                                                           description.Trim(quoteTuple), syntax.Trim(), definition.Trim()));
                                syntax = string.Empty;
                                description = string.Empty;
                                status = string.Empty;
                                displayHint = string.Empty;
                                reference = string.Empty;
                                name = string.Empty;
                            }
                        }

                        // Comment tokens are dropped here except while a textual convention is
                        // open. That branch receives them, and its clause cases decide per clause
                        // whether to append. This way, line-end detection for SYNTAX still fires
                        // on a line that ends in a comment.
                        if ((!inmibcomment) || (intextconvention))
                        {
                            #region Module Definition Parsing

                            // END outside a macro body and outside quotes closes the module.
                            // Parsing returns to header mode, and definition is cleared so the
                            // next module name accumulates from scratch.
                            if ((!inmacro) && (tokens[i] == "END") && (!inquote))
                            {
                                startparsing = true;
                                definition = "";
                            }
                            else if ((inmoduledefinition) && (tokens[i] == "BEGIN"))
                            {
                                inmoduledefinition = false;
                                startparsing = false;
                            }
                            else if ((tokens[i] == "IMPORTS") && (!inquote))
                            {
                                firstImport = true;
                                inimports = true;
                            }
                            else if ((tokens[i] == "MACRO") && (!inquote))
                            {
                                inmacro = true;
                            }
                            else if (inimports)
                            {
                                // Names are collected until FROM. The token after FROM is the
                                // source module and produces one callback for the group, and a
                                // token ending in ; ends the whole list. For example, IMPORTS a, b
                                // FROM X-MIB c FROM Y-MIB; gives two events: a and b from X-MIB,
                                // then c from Y-MIB.
                                if (firstImport)
                                {
                                    if (tokens[i].EndsWith(";"))
                                        inimports = false;
                                    else if (tokens[i] == "FROM")
                                        firstImport = false;
                                    else
                                        importedNames.Add(tokens[i]);
                                }
                                else
                                {
                                    importDefinitionMethod(null, new ImportEventArgs(importedNames, tokens[i], definition.Trim()));
                                    // Clearing the list after the callback does not change the
                                    // reported event, because ImportEventArgs copies the names
                                    // into its own list.
                                    importedNames.Clear();

                                    if (tokens[i].EndsWith(";"))
                                        inimports = false;
                                    else
                                        firstImport = true;
                                }
                            }
                            else if (inmacro)
                            {
                                // Clearing langValue stops a MACRO definition of MODULE-IDENTITY
                                // or a similar keyword from leaving a pending clause behind. END
                                // leaves macro mode.
                                langValue = string.Empty;
                                if (tokens[i] == "END")
                                    inmacro = false;
                            }
                            else if (inobjectidentifierdef)
                            {
                                // Collects the OID value up to the closing brace. A token of the
                                // form (n) attaches to the preceding word without a space, so iso
                                // (1) becomes iso(1).
                                if (tokens[i] != "}")
                                {
                                    if ((tokens[i].StartsWith("(")) && (tokens[i].EndsWith(")")))
                                        oidAssignment += tokens[i];
                                    else
                                        oidAssignment += " " + tokens[i];
                                }
                                else
                                {
                                    // oidAssignment now reads as the name, then {, then the parts,
                                    // for example ifMIB { mib-2 31. The text before the first
                                    // space is the descriptor, ifMIB, and the trimmed text after
                                    // the brace is the value, mib-2 31. With no space, Substring
                                    // throws, and that error or any callback error is rethrown
                                    // with the line number.
                                    var spaceIdx = oidAssignment.IndexOf(" ");
                                    var leftBracketIdx = oidAssignment.IndexOf("{");

                                    try
                                    {
                                        objectIdentifierDefinitionMethod(null, new IdentifierEventArgs(oidAssignment.Substring(0, spaceIdx), oidAssignment.Substring(leftBracketIdx + 1).Trim(), definition.Trim()));
                                    }
                                    catch (Exception ex)
                                    {
                                        throw new Exception(linecounter + ": Error parsing OBJECT IDENTIFIER", ex);
                                    }
                                    oidAssignment = string.Empty;
                                    inobjectidentifierdef = false;
                                }
                            }
                            else if (langValue != string.Empty)
                            {
                                // A lone quote token toggles the string. Otherwise a leading quote
                                // opens it and a trailing quote closes it, so "x" as one token
                                // opens and closes at once, and a ::= inside the text is ignored.
                                if (tokens[i] == "\"")
                                    inquote = !inquote;
                                else
                                {
                                    if (tokens[i].StartsWith("\"")) inquote = true;
                                    if (tokens[i].EndsWith("\"")) inquote = false;
                                }
                                if ((!inquote) && (tokens[i] == "::="))
                                {
                                    oidAssignment = langValue;
                                    langValue = string.Empty;
                                    inobjectidentifierdef = true;
                                }
                            }
                            else if (oidAssignment != string.Empty)
                            {
                                if (tokens[i] == "::=")
                                    inobjectidentifierdef = true;
                                else
                                    oidAssignment = string.Empty;
                            }
                            else if ((inobjectdef) || (innotificationdef))
                            {
                                #region Object Definition Parser

                                // Keywords outside quotes select which accumulator receives the
                                // following tokens, and ::= selects OID value collection.
                                if (((tokens[i] == "SYNTAX") || (tokens[i] == "ACCESS") || (tokens[i] == "MAX-ACCESS")
                                    || (tokens[i] == "STATUS") || (tokens[i] == "DESCRIPTION") || (tokens[i] == "UNITS")
                                    || (tokens[i] == "DEFVAL") || (tokens[i] == "REFERENCE")
                                    || (tokens[i] == "INDEX") || (tokens[i] == "AUGMENTS") || (tokens[i] == "OBJECTS")
                                    || (tokens[i] == "::=")) && (!inquote))
                                {
                                    currentToken = tokens[i];
                                }
                                else
                                {
                                    var completed = false;
                                    switch (currentToken)
                                    {
                                        case "SYNTAX":
                                            syntax += tokens[i] + " ";
                                            break;
                                        case "ACCESS":
                                        case "MAX-ACCESS":
                                            access += tokens[i] + " ";
                                            break;
                                        case "STATUS":
                                            status += tokens[i] + " ";
                                            break;
                                        // Description and reference text set inquote, so keywords
                                        // inside the text are ignored. A token ending in a quote
                                        // closes the text and deselects the clause.
                                        case "DESCRIPTION":
                                            inquote = true;
                                            description += tokens[i] + " ";
                                            if (tokens[i].EndsWith("\""))
                                            {
                                                inquote = false;
                                                currentToken = string.Empty;
                                            }
                                            break;
                                        case "UNITS":
                                            units += tokens[i] + " ";
                                            break;
                                        case "DEFVAL":
                                            defval += tokens[i] + " ";
                                            break;
                                        case "REFERENCE":
                                            inquote = true;
                                            reference += tokens[i] + " ";
                                            if (tokens[i].EndsWith("\""))
                                            {
                                                inquote = false;
                                                currentToken = string.Empty;
                                            }
                                            break;
                                        case "INDEX":
                                            index += tokens[i] + " ";
                                            break;
                                        case "AUGMENTS":
                                            augments += tokens[i] + " ";
                                            break;
                                        case "OBJECTS":
                                            objectsToken += tokens[i] + " ";
                                            break;
                                        // The OID value is collected until }. For example, ::= {
                                        // ifEntry 1 } builds " { ifEntry 1", which line2Tuple
                                        // later trims to ifEntry 1.
                                        case "::=":
                                            if (tokens[i] == "}")
                                                completed = true;
                                            else
                                                if ((tokens[i].StartsWith("(")) && (tokens[i].EndsWith(")")))
                                                    oidValues += tokens[i];
                                                else
                                                    oidValues += " " + tokens[i];
                                            break;
                                    }

                                    if (completed)
                                    {
                                        // Access text such as read-only has its hyphens removed,
                                        // giving readonly, before a case-insensitive enum match.
                                        // An unmatched value leaves Access.Uninitialized.
                                        var accessValue = Access.Uninitialized;
                                        if (access.Length > 0)
                                        {
                                            try
                                            {
                                                accessValue = (Access) Enum.Parse(typeof (Access), access.Replace("-", string.Empty), true);
                                            }
                                            catch
                                            {
                                            }
                                        }

                                        // Enum.IsDefined is case-sensitive, so the trimmed status
                                        // is title-cased first, turning current into Current. Only
                                        // a name that passes this check is parsed; anything else
                                        // gives Status.Uninitialized.
                                        Status status000;
                                        string curToken = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(status.Trim());
                                        if (Enum.IsDefined(typeof (Status), curToken))
                                        {
                                            try
                                            {
                                                status000 = (Status)Enum.Parse(typeof(Status), status, true);
                                            }
                                            catch
                                            {
                                                status000 = Status.Uninitialized;
                                            }
                                        }
                                        else
                                        {
                                            status000 = Status.Uninitialized;
                                        }

                                        currentToken = string.Empty;

                                        // Both construct kinds share the same accumulators. The
                                        // flag set at OBJECT-TYPE or NOTIFICATION-TYPE decides
                                        // which callback fires, and the OBJECTS text goes only to
                                        // notifications.
                                        if (inobjectdef)
                                        {
                                            inobjectdef = false;

                                            objectTypeDefinitionMethod(null, new ObjectTypeEventArgs(name.Trim(), syntax.Trim(), units.Trim(quoteTuple), accessValue, status000,
                                                                        description.Trim(quoteTuple), reference.Trim(quoteTuple),
                                                                        index.Trim(line2Tuple), augments.Trim(line2Tuple),
                                                                        defval.Trim(line2Tuple), oidValues.Trim(line2Tuple), definition.Trim()));
                                        }
                                        else
                                        {
                                            innotificationdef = false;
                                            notificationTypeDefinitionMethod(null, new NotificationEventArgs(name.Trim(), objectsToken.Trim(line2Tuple), status000,
                                                                                description.Trim(quoteTuple),
                                                                                oidValues.Trim(line2Tuple), definition.Trim()));
                                        }

                                        // Clearing every accumulator keeps clauses of one
                                        // definition from leaking into the next.
                                        oidValues = string.Empty;
                                        objectsToken = string.Empty;
                                        description = string.Empty;
                                        augments = string.Empty;
                                        index = string.Empty;
                                        reference = string.Empty;
                                        defval = string.Empty;
                                        units = string.Empty;
                                        status = string.Empty;
                                        access = string.Empty;
                                        syntax = string.Empty;
                                        name = string.Empty;
                                    }
                                }
                                #endregion
                            }
                            else if (intraptypedef)
                            {
                                #region Trap Definition Parsing

                                // SMIv1 TRAP-TYPE clauses: ENTERPRISE, VARIABLES and DESCRIPTION
                                // collect text. Unlike the other constructs, the single token
                                // after ::= is the trap number, and the trap is reported as soon
                                // as it is read, so ::= 3 reports the value 3.
                                if (((tokens[i] == "ENTERPRISE") || (tokens[i] == "VARIABLES")
                                    || (tokens[i] == "DESCRIPTION") || (tokens[i] == "::=")) && (!inquote))
                                {
                                    currentToken = tokens[i];
                                }
                                else
                                {
                                    switch (currentToken)
                                    {
                                        case "ENTERPRISE":
                                            enterprise += tokens[i] + " ";
                                            break;
                                        case "VARIABLES":
                                            variables += tokens[i] + " ";
                                            break;
                                        case "DESCRIPTION":
                                            inquote = true;
                                            description += tokens[i] + " ";
                                            if (tokens[i].EndsWith("\""))
                                            {
                                                inquote = false;
                                                currentToken = string.Empty;
                                            }
                                            break;
                                        case "::=":
                                            oidValues += tokens[i];
                                            currentToken = string.Empty;
                                            intraptypedef = false;
                                            trapTypeDefinitionMethod(null, new TrapEventArgs(name.Trim(), enterprise.Trim(), variables.Trim(line2Tuple), description.Trim(quoteTuple), oidValues.Trim(), definition.Trim()));
                                            oidValues = string.Empty;
                                            description = string.Empty;
                                            variables = string.Empty;
                                            enterprise = string.Empty;
                                            name = string.Empty;
                                            break;
                                    }
                                }
                                #endregion
                            }
                            else if (intextconvention)
                            {
                                #region Textual Convention Parsing

                                // name ::= { ... } is an OID value assignment rather than a type.
                                // The state switches to OID collection under that name, and i--
                                // makes the loop revisit the { in that branch, giving name {. The
                                // continue also skips the previousToken update.
                                if ((tokens[i] == "{") && (previousToken == "::="))
                                {
                                    intextconvention = false;
                                    inobjectidentifierdef = true;
                                    oidAssignment = name;
                                    i--;
                                    continue;
                                }

                                // Keywords outside quotes pick the clause. A plain type assignment
                                // such as Foo ::= INTEGER (0..10) has no keyword, so its tokens
                                // reach the default case and become the syntax.
                                if (((tokens[i] == "TEXTUAL-CONVENTION") || (tokens[i] == "DISPLAY-HINT")
                                    || (tokens[i] == "STATUS") || (tokens[i] == "DESCRIPTION")
                                    || (tokens[i] == "REFERENCE") || (tokens[i] == "SYNTAX")) && (!inquote))
                                {
                                    currentToken = tokens[i];
                                }
                                else
                                {
                                    switch (currentToken)
                                    {
                                        // DEADSPACE discards tokens after a closed description
                                        // until the next keyword.
                                        case "DEADSPACE":
                                            break;
                                        case "DISPLAY-HINT":
                                            if (!inmibcomment) displayHint += tokens[i] + " ";
                                            break;
                                        case "STATUS":
                                            if (!inmibcomment) status += tokens[i] + " ";
                                            break;
                                        case "DESCRIPTION":
                                            if (!inmibcomment) description += tokens[i] + " ";
                                            // A token ending in a doubled quote is an escaped
                                            // quote inside the text, so the string does not close
                                            // there. Only an even run of quotes after the opening
                                            // quote is escaped, so "" alone is an empty string.
                                            var quotedText = inquote ? tokens[i] : tokens[i].Substring(1);
                                            // Example: with the string already open, the token a""
                                            // ends in two quotes, an even run, so the text stays
                                            // open. For "abc" with the string not yet open, the
                                            // opening quote is dropped first, leaving abc". That
                                            // ends in one quote, so the text closes and the clause
                                            // moves to DEADSPACE. Likewise a""" has an odd run of
                                            // three and closes.
                                            if (quotedText.EndsWith("\"\"") && (quotedText.Length - quotedText.TrimEnd('"').Length) % 2 == 0)
                                                inquote = true;
                                            else if ((tokens[i].EndsWith("\"")) && ((inquote) || (tokens[i].StartsWith("\""))))
                                            {
                                                inquote = false;
                                                currentToken = "DEADSPACE";
                                            }
                                            else
                                                inquote = true;
                                            break;
                                        case "REFERENCE":
                                            // Reference text toggles inquote but keeps the clause
                                            // selected, so tokens after the closing quote are
                                            // still appended until the next keyword.
                                            inquote = true;
                                            if (!inmibcomment) reference += tokens[i] + " ";
                                            if (tokens[i].EndsWith("\"")) inquote = false;
                                            break;
                                        case "SYNTAX":
                                        default:
                                            // Syntax containing a brace block is complete only at
                                            // its closing }. Otherwise the last token of a line
                                            // marks a non-empty syntax complete. In both cases the
                                            // report waits for the next token, handled above, so
                                            // an enumeration starting on the following line can
                                            // still join.
                                            if (!inmibcomment) syntax += tokens[i] + " ";
                                            if (syntax.IndexOf("{") > 0)
                                            {
                                                if (tokens[i] == "}") inlangdef = true;
                                            }
                                            else if ((i == tokens.Length - 1) && (syntax.Trim() != string.Empty))
                                            {
                                                inlangdef = true;
                                            }
                                            break;
                                    }
                                }
                                #endregion
                            }
                            else if (innodedef)
                            {
                                #region Node Definition Parsing
                                // Clauses of OBJECT-GROUP, NOTIFICATION-GROUP and
                                // NOTIFICATIONS-GROUP. The OID value is collected until }, with a
                                // space after each token.
                                if (((tokens[i] == "OBJECTS") || (tokens[i] == "NOTIFICATIONS")
                                    || (tokens[i] == "STATUS") || (tokens[i] == "DESCRIPTION") || (tokens[i] == "REFERENCE")
                                    || (tokens[i] == "::="))
                                    && (!inquote))
                                {
                                    currentToken = tokens[i];
                                }
                                else
                                {
                                    var completed = false;
                                    switch (currentToken)
                                    {
                                        case "OBJECTS":
                                            objectsToken += tokens[i] + " ";
                                            break;
                                        case "NOTIFICATIONS":
                                            notificationsToken += tokens[i] + " ";
                                            break;
                                        case "STATUS":
                                            status += tokens[i] + " ";
                                            break;
                                        case "SYNTAX":
                                            syntax += tokens[i] + " ";
                                            break;
                                        case "DESCRIPTION":
                                            inquote = true;
                                            description += tokens[i] + " ";
                                            if (tokens[i].EndsWith("\""))
                                            {
                                                inquote = false;
                                                currentToken = string.Empty;
                                            }
                                            break;
                                        case "REFERENCE":
                                            inquote = true;
                                            reference += tokens[i] + " ";
                                            if (tokens[i].EndsWith("\""))
                                            {
                                                inquote = false;
                                                currentToken = string.Empty;
                                            }
                                            break;
                                        case "::=":
                                            if (tokens[i] == "}")
                                                completed = true;
                                            else
                                                oidValues += tokens[i] + " ";
                                            break;
                                    }

                                    if (completed)
                                    {
                                        // The raw status text is parsed case-insensitively. Empty
                                        // or unmatched text leaves Status.Uninitialized.
                                        var status011 = Status.Uninitialized;
                                        if (status.Length != 0)
                                            try
                                            {
                                                status011 = (Status) Enum.Parse(typeof (Status), status, true);
                                            }
                                            catch
                                            {
                                            }

                                        currentToken = string.Empty;
                                        innodedef = false;

                                        // Objects, notifications and reference are trimmed only of
                                        // whitespace, so their braces and quotes remain. The
                                        // description loses its quotes and the OID value its
                                        // braces, so "{ snmpGroups 1 " becomes snmpGroups 1.
                                        objectGroupDefinitionMethod(null, new ObjectGroupEventArgs(name.Trim(), objectsToken.Trim(), notificationsToken.Trim(), status011, reference.Trim(), description.Trim(quoteTuple), oidValues.Trim(line2Tuple), definition.Trim()));

                                        oidValues = string.Empty;
                                        reference = string.Empty;
                                        description = string.Empty;
                                        syntax = string.Empty;
                                        status = string.Empty;
                                        notificationsToken = string.Empty;
                                        objectsToken = string.Empty;
                                        name = string.Empty;
                                    }
                                }
                                #endregion
                            }
                            else if (tokens[i] == "OBJECT-TYPE")
                            {
                                // OBJECT-TYPE MACRO on one line is the macro definition, not an
                                // object, and is left to the MACRO branch. Otherwise the
                                // descriptor before the keyword names the object.
                                if (!((tokens.Length > i + 1) && (tokens[i + 1] == "MACRO")))
                                {
                                    inobjectdef = true;
                                    name = previousToken;
                                }
                            }
                            else if (tokens[i] == "NOTIFICATION-TYPE")
                            {
                                if (!((tokens.Length > i + 1) && (tokens[i + 1] == "MACRO")))
                                {
                                    innotificationdef = true;
                                    name = previousToken;
                                }
                            }
                            else if (tokens[i] == "TRAP-TYPE")
                            {
                                // TRAP-TYPE starts a trap named by the preceding token.
                                intraptypedef = true;
                                name = previousToken;
                            }
                            else if (tokens[i] == "OBJECT-IDENTIFIER")
                            {
                                // Both the single token OBJECT-IDENTIFIER and the two-token OBJECT
                                // IDENTIFIER record the preceding descriptor as awaiting an OID
                                // value.
                                oidAssignment = previousToken;
                            }
                            else if ((tokens.Length > i + 1) && (tokens[i] == "OBJECT") && ((tokens[i + 1] == "IDENTIFIER")))
                            {
                                oidAssignment = previousToken;
                                // Consumes IDENTIFIER so that it is not handled again as a
                                // separate token.
                                i++;
                            }
                            else if ((tokens[i] == "OBJECT-GROUP") || (tokens[i] == "NOTIFICATION-GROUP")
                                || (tokens[i] == "NOTIFICATIONS-GROUP"))
                            {
                                innodedef = true;
                                name = previousToken;
                            }
                            else if ((tokens[i] == "MODULE-IDENTITY") || (tokens[i] == "MODULE-COMPLIANCE")
                                || (tokens[i] == "OBJECT-IDENTITY")
                                || (tokens[i] == "AGENT-CAPABILITIES"))
                            {
                                // The descriptor is held until the clause's ::= turns it into an
                                // OID assignment.
                                langValue = previousToken;
                            }
                            else if ((tokens[i] == "DEFINITIONS") && (!inmibcomment) && (!inquote))
                            {
                                // The module name is reported once, with no imported names and no
                                // imported module. inmoduledefinition then keeps the header's ::=
                                // from starting a textual convention until BEGIN.
                                definition = definition.Trim();

                                moduleDefinitionMethod(null, new ImportEventArgs(null, null, definition));

                                inmoduledefinition = true;
                                startparsing = false;
                            }
                            else if ((tokens[i] == "::=") && (!inmoduledefinition))
                            {
                                // Any other ::= in a module body starts a textual convention or
                                // type assignment named by the preceding token.
                                name = previousToken;
                                intextconvention = true;
                            }
                            #endregion
                        }

                        // previousToken is the last token outside comments, imports and macros. A
                        // keyword like OBJECT-TYPE therefore finds its descriptor even when that
                        // descriptor ended the previous line.
                        if ((!inmibcomment) && (!inimports) && (!inmacro) && (tokens[i] != " ") && (tokens[i] != "\t") && (tokens[i] != string.Empty))
                            previousToken = tokens[i];
                    }
                }
                while (line != null);
            }
            catch (Exception e)
            {
                // Every failure surfaces as one exception naming the module and line, with the
                // cause as InnerException.
                throw new Exception("Fatal parser error in " + definition + " on line: " + linecounter, e);
            }
        }
        #endregion

        #region Nested type: IdentifierEventArgs
        /// <summary>
        /// Base arguments for OID-bearing constructs. Parse passes the OID value text, such as
        /// mib-2 31, as definition and the module name as moduleName. Only Name can change after
        /// construction, and only within the assembly.
        /// </summary>
        internal class IdentifierEventArgs : EventArgs
        {
            private string _name;
            private readonly string _definition;
            private readonly string _moduleName;

            public IdentifierEventArgs(string name, string definition, string moduleName)
            {
                _name = name;
                _definition = definition;
                _moduleName = moduleName;
            }

            public string Name
            {
                get { return _name; }
                internal set { _name = value; }
            }

            public string Definition
            {
                get { return _definition; }
            }

            public string ModuleName
            {
                get { return _moduleName; }
            }
        }
        #endregion

        #region Nested type: TrapEventArgs
        /// <summary>
        /// Arguments for an SMIv1 trap. Parse supplies the trap number as definition, the
        /// ENTERPRISE text trimmed of spaces, and the VARIABLES text with its outer braces removed.
        /// </summary>
        internal class TrapEventArgs : IdentifierEventArgs
        {
            private readonly string _enterprise;
            private readonly string _description;
            private readonly string _variables;

            public TrapEventArgs(string name, string enterprise, string variables, string description, string definition, string module)
                : base(name, definition, module)
            {
                _enterprise = enterprise;
                _variables = variables;
                _description = description;
            }

            public string Enterprise
            {
                get { return _enterprise; }
            }

            public string Variables
            {
                get { return _variables; }
            }

            public string Description
            {
                get { return _description; }
            }
        }
        #endregion

        #region Nested type: NotificationEventArgs
        /// <summary>
        /// Arguments for a NOTIFICATION-TYPE. Parse passes the OBJECTS list without its outer
        /// braces and a status that is already parsed.
        /// </summary>
        internal class NotificationEventArgs : IdentifierEventArgs
        {
            private readonly string _objects;
            private readonly string _description;
            private readonly Status _status;

            public NotificationEventArgs(string name, string objects, Status status, string description, string definition, string module)
                : base(name, definition, module)
            {
                _objects = objects;
                _status = status;
                _description = description;
            }

            public string Objects
            {
                get { return _objects; }
            }

            public string Description
            {
                get { return _description; }
            }

            public Status Status
            {
                get { return _status; }
            }
        }
        #endregion

        #region Nested type: ObjectGroupEventArgs
        /// <summary>
        /// Group arguments reuse the notification fields. When Parse builds them, Objects,
        /// Notifications and Reference keep their braces or quotes, because only whitespace is
        /// trimmed.
        /// </summary>
        internal class ObjectGroupEventArgs : NotificationEventArgs
        {
            private readonly string _reference;
            private readonly string _notifications;
            public string[] Tokens;

            public ObjectGroupEventArgs(string name, string objects, string notifications, Status status, string reference, string description, string definition, string module)
                : base(name, objects, status, description, definition, module)
            {
                _notifications = notifications;
                _reference = reference;
            }

            public string Notifications
            {
                get { return _notifications; }
            }

            public string Reference
            {
                get { return _reference; }
            }
        }
        #endregion

        #region Nested type: ObjectTypeEventArgs
        /// <summary>
        /// Arguments for an OBJECT-TYPE. Parse passes units, description and reference without
        /// quotes; index, augments, defval and the OID value without outer braces; and the OID
        /// value as definition.
        /// </summary>
        internal class ObjectTypeEventArgs : IdentifierEventArgs
        {
            private readonly string _syntax;
            private readonly string _units;
            private readonly string _description;
            private readonly string _reference;
            private readonly string _index;
            private readonly string _augments;
            private readonly string _defVal;
            private readonly Access _access;
            private readonly Status _status;

            public ObjectTypeEventArgs(string name, string syntax, string units, Access access, Status status, string description, string reference, string index, string augments, string defval, string definition, string module)
                : base(name, definition, module)
            {
                // Collapses every run of spaces in the syntax to one. The loop repeats until the
                // length stops changing, because one Replace pass only shortens a run: three
                // spaces become two, then one, and a third pass confirms no change.
                syntax = syntax.Trim();
                int count;
                do
                {
                    count = syntax.Length;
                    syntax = syntax.Replace("  ", " ");
                }
                while (count != syntax.Length);
                syntax = syntax.Replace("  ", " ");
                _syntax = syntax;
                _units = units;
                _access = access;
                _status = status;
                _description = description;
                _reference = reference;
                _index = index;
                _augments = augments;
                _defVal = defval;
            }

            public string Syntax
            {
                get { return _syntax; }
            }

            public string Units
            {
                get { return _units; }
            }

            public Access Access
            {
                get { return _access; }
            }

            public Status Status
            {
                get { return _status; }
            }

            public string Description
            {
                get { return _description; }
            }

            public string Reference
            {
                get { return _reference; }
            }

            public string Index
            {
                get { return _index; }
            }

            public string Augments
            {
                get { return _augments; }
            }

            public string DefVal
            {
                get { return _defVal; }
            }
        }
        #endregion

        #region Nested type: TextualConventionEventArgs
        /// <summary>
        /// Arguments for a textual convention or plain type assignment. Parse passes the display
        /// hint and description without quotes, and the module name as module.
        /// </summary>
        internal class TextualConventionEventArgs : EventArgs
        {
            private readonly string _name;
            private readonly string _displayHint;
            private readonly string _description;
            private readonly string _syntax;
            private readonly string _module;
            private readonly Status _status;

            public TextualConventionEventArgs(string name, string displayHint, Status status, string description, string syntax, string module)
            {
                _name = name;
                _displayHint = displayHint;
                _status = status;
                _description = description;
                _syntax = syntax;
                _module = module;
            }

            public string Name
            {
                get { return _name; }
            }

            public string DisplayHint
            {
                get { return _displayHint; }
            }

            public Status Status
            {
                get { return _status; }
            }

            public string Description
            {
                get { return _description; }
            }

            public string Syntax
            {
                get { return _syntax; }
            }

            public string Module
            {
                get { return _module; }
            }
        }
        #endregion

        #region Nested type: ImportEventArgs
        /// <summary>
        /// Arguments for one FROM group of IMPORTS, or for the module header itself when both the
        /// list and the module are null. In the header case ImportedNames is empty and
        /// ImportedModuleName is null.
        /// </summary>
        internal class ImportEventArgs : EventArgs
        {
            private string _importedModuleName;
            private string _moduleName;
            private List<string> _importedNames = new List<string>();

            public ImportEventArgs(List<string> importedNames, string importedModuleName, string moduleName)
            {
                // A trailing ; on the last source module is dropped, so SNMPv2-SMI; becomes
                // SNMPv2-SMI.
                if (importedModuleName != null)
                {
                    _importedModuleName = importedModuleName.Trim();
                    if (_importedModuleName.EndsWith(";"))
                        _importedModuleName = _importedModuleName.Substring(0, _importedModuleName.Length - 1);
                }

                // Names are copied, trimmed and stripped of one trailing comma, so the caller may
                // clear its own list afterwards.
                if (importedNames != null)
                    foreach (var t in importedNames)
                    {
                        var tmp = t.Trim();
                        if (tmp.EndsWith(","))
                            tmp = tmp.Substring(0, tmp.Length - 1);
                        _importedNames.Add(tmp);
                    }

                _moduleName = moduleName;
            }

            public List<string> ImportedNames
            {
                get
                {
                    return _importedNames;
                }
            }

            public string ImportedModuleName
            {
                get
                {
                    return _importedModuleName;
                }
            }

            public string ModuleName
            {
                get { return _moduleName; }
            }
        }
        #endregion
    }
}
namespace Briderix.Snmp
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// A Dictionary whose indexer, ContainsKey, Add and TryGetValue each hold a lock on SyncRoot
    /// for the single call. These members hide the base ones with new rather than overriding them.
    /// The lock therefore applies only when they are called through a SafeDictionary-typed
    /// reference; other members such as Remove and enumeration are the base versions.
    /// </summary>
    [Serializable]
    public class SafeDictionary<TKey, TValue> : Dictionary<TKey, TValue>
    {
        internal SafeDictionary()
        {
            SyncRoot = new object();
        }

        /// <summary>
        /// SyncRoot is created in both constructors, so the lock object is never null, whether the
        /// instance is built directly or deserialized.
        /// </summary>
        protected SafeDictionary(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            SyncRoot = new object();
        }

        /// <summary>
        /// Public lock object. Callers can lock on it to group several calls into one step that the
        /// locking members also respect.
        /// </summary>
        public object SyncRoot { get; private set; }

        public new TValue this[TKey key]
        {
            get
            {
                lock (SyncRoot)
                {
                    return base[key];
                }
            }
            set
            {
                lock (SyncRoot)
                {
                    base[key] = value;
                }
            }
        }

        public new bool ContainsKey(TKey key)
        {
            lock (SyncRoot)
            {
                return base.ContainsKey(key);
            }
        }

        public new void Add(TKey key, TValue value)
        {
            lock (SyncRoot)
            {
                base.Add(key, value);
            }
        }

        public new bool TryGetValue(TKey key, out TValue value)
        {
            lock (SyncRoot)
            {
                return base.TryGetValue(key, out value);
            }
        }
    }

    /// <summary>
    /// Holds an engine identifier with a boot count and an uptime. The uptime is not stored; it is
    /// computed from StartTime on each read.
    /// </summary>
    [Serializable]
    public class Engine
    {
        /// <summary>
        ///   Engine ID
        /// </summary>
        public byte[] Id;

        private int _boots = 1;

        /// <summary>
        ///   Creates default engine
        /// </summary>
        public Engine() : this(new byte[0], 1, 0)
        {
        }

        /// <summary>
        ///   Creates engine with specified parameters
        /// </summary>
        public Engine(byte[] id, int boots, int time)
        {
            // Setting Time last fixes StartTime relative to the moment of construction, so a time
            // of 0 means the engine starts counting now.
            Id = id;
            Boots = boots;
            Time = time;
        }

        public DateTime StartTime { get; internal set; }

        /// <summary>
        /// Once the uptime reaches Int32.MaxValue seconds, counts a reboot and restarts the clock,
        /// which keeps the int cast in Time in range. Both Time and Boots call this before every
        /// read.
        /// </summary>
        private void Spy()
        {
            if (DateTime.Now.Subtract(StartTime).TotalSeconds >= Int32.MaxValue)
            {
                _boots++;
                StartTime = DateTime.Now;
            }
        }

        /// <summary>
        ///   Engine time since last reboot (in seconds)
        /// </summary>
        public int Time {
            get {
                Spy();
                // Whole seconds since StartTime; the cast truncates the fractional part.
                return (int) DateTime.Now.Subtract(StartTime).TotalSeconds;
            }
            set {
                // Stores the uptime by back-dating StartTime: setting 30 at 12:00:30 gives a
                // StartTime of 12:00:00.
                StartTime = DateTime.Now.Subtract(new TimeSpan(0, 0, value));
            }
        }

        /// <summary>
        ///   Engine boots count
        /// </summary>
        public int Boots {
            get {
                Spy();
                return _boots;
            }
            set {
                _boots = value;
            }
        }

        /// <summary>
        ///   Returns engine as a hex-encoded string
        /// </summary>
        public override string ToString()
        {
            return Security.ToHexString(Id);
        }

        /// <summary>
        ///   Creates a copy of the Engine instance
        /// </summary>
        public Engine Clone()
        {
            // The Id array is copied, and Boots and Time are read through their getters, so Spy
            // may first roll the counter. The clone's StartTime is rebuilt from whole seconds and
            // can differ from the original by less than one second.
            return new Engine((byte[]) Id.Clone(), Boots, Time);
        }
    }
}
