<?xml version="1.0" encoding="utf-8"?>
<!-- Turns the flat XML of a person into the message form: its own values as attributes, one Address element per address type. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="xml" omit-xml-declaration="yes"/>
  <xsl:variable name="fields" select="'|Address1|Address2|Address3|Address4|City|State|PostalCode|Country|'"/>

  <xsl:template match="/Person">
    <Person>
      <xsl:for-each select="@*">
        <xsl:if test="not((starts-with(name(), 'Business') and contains($fields, concat('|', substring-after(name(), 'Business'), '|'))))">
          <xsl:copy/>
        </xsl:if>
      </xsl:for-each>
      <Address Type="Business" Address1="{@BusinessAddress1}" Address2="{@BusinessAddress2}" Address3="{@BusinessAddress3}" Address4="{@BusinessAddress4}" City="{@BusinessCity}" State="{@BusinessState}" PostalCode="{@BusinessPostalCode}" Country="{@BusinessCountry}"/>
    </Person>
  </xsl:template>
</xsl:stylesheet>
