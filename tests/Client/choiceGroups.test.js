/* Choice groups: a check-box group with its own Items (a recurrence's ByDay: Mon…Sun) draws them, and the ticked
   days go back as the object of their values; a radio group's choices are filled from the form's record (Guardian of {{PersonTitle}}.). */
const test = require('node:test');
const assert = require('node:assert');
const { load } = require('./harness');

test('a check-box group draws its own Items and sends the ticked ones', async () => {
    const view = {
        DataFields: {},
        States: { REVIEW: { Command: 'REVIEW', LayoutCommand: 'REVIEWFORM' } },
        Layouts: { REVIEWFORM: { LayoutCommand: 'REVIEWFORM', DataFields: ['ByDay'], Items: [
            { Type: 'field', FieldType: 'checkboxgroup', PropertyName: 'ByDay', Items: [{ Text: 'Mon', Value: '1' }, { Text: 'Tue', Value: '2' }] }] } }
    };
    const { $, $tw } = load(fields => fields.view ? view : { List: [{}], Count: 1 });
    const el = $('<div></div>').appendTo('body');
    $tw.launch(el, 'SessionView', 'REVIEW', {});
    await new Promise(r => setTimeout(r, 250));
    assert.strictEqual(el.find('.tw-checks label').map(function () { return $(this).text().trim(); }).get().join(), 'Mon,Tue');
    el.find('.tw-checks input[value="2"]').prop('checked', true).trigger('change');
    assert.deepStrictEqual(JSON.parse($tw.gather(el.data('tw-inst')).ByDay), { 2: true });
});

test("a radio group's choices are filled from the form's record as its labels are", async () => {
    const view = {
        DataFields: {},
        States: { MANAGEDNEW: { Command: 'MANAGEDNEW', LayoutCommand: 'MANAGEDNEWFORM' } },
        Layouts: { MANAGEDNEWFORM: { LayoutCommand: 'MANAGEDNEWFORM', DataFields: ['Guardianship', 'PersonTitle'], Items: [
            { Type: 'field', FieldType: 'radiogroup', PropertyName: 'Guardianship', Items: [{ Text: 'Guardian of {{PersonTitle}}.', Value: 'Guardian' }] }] } }
    };
    const { $, $tw } = load(fields => fields.view ? view : { List: [{ PersonTitle: 'Dee X' }], Count: 1 });
    const el = $('<div></div>').appendTo('body');
    $tw.launch(el, 'PersonJoinView', 'MANAGEDNEW', {});
    await new Promise(r => setTimeout(r, 250));
    assert.strictEqual(el.find('.tw-radios label').text().trim(), 'Guardian of Dee X.');
});
