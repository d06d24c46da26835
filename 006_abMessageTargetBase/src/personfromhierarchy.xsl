<?xml version="1.0" encoding="utf-8"?>
<!-- Turns a message's Person element back into flat attributes named like the business object's properties: each Address attribute becomes its type followed by its name. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="xml" omit-xml-declaration="yes"/>

  <xsl:template match="/Person">
    <Person>
      <xsl:copy-of select="@*"/>
      <xsl:for-each select="Address">
        <xsl:variable name="type" select="@Type"/>
        <xsl:for-each select="@*[name() != 'Type']">
          <xsl:attribute name="{concat($type, name())}">
            <xsl:value-of select="."/>
          </xsl:attribute>
        </xsl:for-each>
      </xsl:for-each>
    </Person>
  </xsl:template>
</xsl:stylesheet>
