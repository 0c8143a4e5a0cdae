<?xml version="1.0" encoding="utf-8"?>
<!-- Turns a help page (<help title="...">, its body in XHTML) into the page that the help window shows. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="xml" omit-xml-declaration="yes" indent="no"/>
  <xsl:template match="/help">
    <html>
      <head>
        <title><xsl:value-of select="@title"/></title>
        <link rel="stylesheet" type="text/css" href="main"/>
      </head>
      <body>
        <h1><xsl:value-of select="@title"/></h1>
        <xsl:copy-of select="node()"/>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
