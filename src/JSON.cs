using UnityEngine;
using System.Collections;

/// <summary>
///  Parses a JSON formatted string into a Hashtable
/// </summary>
public class JSON : MonoBehaviour
{
    public static Hashtable ParseJSON(string json)
    {
        Hashtable hashtable = new Hashtable();
        ArrayList lastListSeen = new ArrayList();
        ArrayList objectList = new ArrayList();

        char quote = '"';
        bool gotValueString = false,
             gotKeyString = false,
             arrayHandler = false;

        string value = string.Empty,
               key = string.Empty;

        for (int i = 1; i < json.Length - 1; i++)
        {
            char currentChar = json[i];

            // Check for a string boundary
            if (currentChar == quote)
            {
                // Toggle to recognise whether a string is in use
                if (gotValueString)
                {
                    gotValueString = false;
                    gotKeyString = true;
                }
                else
                {
                    gotValueString = true;
                    // Reset the value string that will be used
                    value = string.Empty;
                }

                continue;
            }
            else if(gotValueString)
            {
                // Building up the value string
                value += currentChar;

                continue;
            }

            switch (currentChar)
            {
                case '{':
                    // Create a new hashtable and link it appropriately
                    if (arrayHandler)
                    {
                        // Create a duplicate reference hashtable so that a 
                        // collection is preserved
                        Hashtable dupHash = new Hashtable();
                        lastListSeen.Add(dupHash);

                        objectList.Add(lastListSeen);

                        // Set the currentHashtable to the new value so that 
                        // all data is passed to the right reference
                        hashtable = dupHash;

                        // Disable the array handler as a new hashtable has been generated
                        arrayHandler = false;
                    }
                    else
                    {
                        hashtable[key] = new Hashtable();
                        objectList.Add(hashtable);
                        hashtable = (Hashtable)hashtable[key];
                        key = string.Empty;
                    }
                break;

                case '[':
                    if (arrayHandler)
                    {
                        // Create a duplicate reference array list so that a 
                        // collection is preserved
                        lastListSeen.Add(new ArrayList());
                        objectList.Add(lastListSeen);

                        // Set the lastArrayListSeen to the right array reference to build complete lists
                        lastListSeen = (ArrayList)lastListSeen[lastListSeen.Count - 1];
                    }
                    else
                    {
                        lastListSeen = new ArrayList();
                        objectList.Add(hashtable);

                        hashtable[key] = lastListSeen;
                        key = string.Empty;
                    }

                    // Flag the JSON handler to this new array list
                    arrayHandler = true;
                break;

                // JSON termination characters
                case ']':
                case '}':
                    // Extract the final value before leaving the current scope
                    if (gotKeyString || value != string.Empty)
                    {
                        if (arrayHandler)
                        {
                            // We're still building up a list so append the list with the value
                            lastListSeen.Add(value);
                        }
                        else
                        {
                            // Otherwise set the key property that's been built to the value that has been built
                            hashtable[key] = value;
                            // Reset the key to be empty for next use
                            key = string.Empty;
                        }

                        // Reset the is string flags
                        gotKeyString = false;
                        // Clear the value for next use
                        value = string.Empty;
                    }

                    // Remove the current object off the end of the array

                    // This function moves up a reference layer when a } or ] termination is set
                    object obj = objectList[objectList.Count - 1];
                    objectList.RemoveAt(objectList.Count - 1);

                    // Determine what the new reference will be when a termination has been hit
                    if (obj is Hashtable)
                    {
                        // We're back to the main object container for 
                        // { }'s to be added to
                        hashtable = (Hashtable)obj;
                        arrayHandler = false;
                    }
                    else
                    {
                        // We're still building up a list so don't set a hashtable or
                        // key scope, just move a reference up
                        lastListSeen = (ArrayList)obj;
                        arrayHandler = true;
                    }

                break;

                // Delimiter characters
                case ':':
                    // The current value will be a key - as per the JSON structure where a : denotes the delimiter between key/value
                    key = value;
                    gotKeyString = false;
                    value = string.Empty;
                break;

                case ',':

                    // Commit the value that has been built up
                    if (gotKeyString || value != string.Empty)
                    {
                        if (arrayHandler)
                        {
                            // We're still building up a list
                            lastListSeen.Add(value);
                        }
                        else
                        {
                            // We've got a key/value pair to create
                            hashtable[key] = value;
                            key = string.Empty;
                        }

                        // Reset the is string flags
                        gotKeyString = false;
                        value = string.Empty;
                    }
                break;

                default:
                    // If it isn't a special flag character or whitespace then append the character 
                    // value to the value that's being built up
                    if (!char.IsWhiteSpace(currentChar))
                        value += currentChar;
                break;
            }
        }

        // Finish off the hashtable if there is a value to be added to it
        if (gotKeyString || value != string.Empty)
        {
            if (arrayHandler)
            {
                lastListSeen.Add(value);
            }
            else
            {
                hashtable[key] = value;
                key = string.Empty;
            }

            // Reset the is string flags
            gotKeyString = false;
        }

        return hashtable;
    }
}
