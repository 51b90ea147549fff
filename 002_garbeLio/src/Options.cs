/*
 * Holds the optional command-line switches that the CommandLine library fills in; each property's
 * switch letters and help text come from its Option attribute, and unset switches leave null or
 * false.
 */
using CommandLine;
using System;
using Calsaria.WyBus;

namespace garbeLio
{
	public class Options
	{
		[Option('d', "devices", Required = false, HelpText = "Comma separated list of urls for devices to display")]
		public String Devices { get; set; }

		[Option('s', "skipChannelSelect", Required = false, HelpText = "Direct sampling all found measuring devices")]
		public Boolean SkipChannelSelection { get; set; }

		[Option('t', "alphaFwAllowed", Required = false, HelpText = "Allow alpha firmware versions")]
		public Boolean AlphaFwAllowed { get; set; }

		[Option('f', "firmware", Required = false, HelpText = "Firmware archive path")]
		public String Firmware { get; set; }
	}
}
