/*
 * Prints the text looked up for the key in args[0], using args[1] as language when given.
 */
using System;
using DORBERIA.FIC;

Console.WriteLine(args.Length > 1 ? FICTextResources.GetText(args[0], args[1]) : FICTextResources.GetText(args[0]));
