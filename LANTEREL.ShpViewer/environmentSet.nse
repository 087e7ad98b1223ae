<?xml version="1.0" encoding="utf-8"?>
<Define>
  <SelectedFeatureSet>
    <FillColor>FF00FFFF</FillColor>
    <UseFillColor>True</UseFillColor>
    <OutlineColor>FF00FFFF</OutlineColor>
    <UseOutline>True</UseOutline>
    <OutlineWidth>2</OutlineWidth>
  </SelectedFeatureSet>
</Define>
