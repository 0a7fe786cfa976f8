/* A dynamic pick list whose first items came with the view (Families > New's Responsible Person,
   listed for the lead chosen) is asked again when the field it follows changes (issue 37). */
const test = require('node:test');
const assert = require('node:assert');
const { load } = require('./harness');

test('a pick list that came with the view is asked again with the lead chosen', async () => {
    const view = { DataFields: { ResponsiblePersonID: { PropertyName: 'ResponsiblePersonID', Attributes: { PicklistField: { PicklistName: 'P', DynamicPropertyName: 'LeadID' } } } },
        Picklists: { P: { Items: [{ Text: 'Select a Lead', Value: '' }] } }, States: { S: { Command: 'S', LayoutCommand: 'L' } },
        Layouts: { L: { LayoutCommand: 'L', Items: [{ Type: 'field', FieldType: 'textbox', PropertyName: 'LeadID' }, { Type: 'field', FieldType: 'picklist', PropertyName: 'ResponsiblePersonID' }] } } };
    const c = load(f => f.view ? view : f.picklist ? { List: JSON.parse(f.picklist).Parameters.LeadID === 'L1' ? [{ Text: 'Clara Carter', Value: 'p1' }] : [] } : { List: [{}] });
    const el = c.$('<div></div>').appendTo(c.window.document.body);
    c.$tw.launch(el, 'V', 'S', {});
    for (let i = 0; i < 150 && !el.find('input[data-prop="LeadID"]').length; i++) await new Promise(r => setTimeout(r, 20));
    el.find('input[data-prop="LeadID"]').val('L1').trigger('change');
    const text = () => el.find('select[data-prop="ResponsiblePersonID"] option').text();
    for (let i = 0; i < 150 && !/Clara/.test(text()); i++) await new Promise(r => setTimeout(r, 20));
    assert.match(text(), /Clara Carter/);
});
